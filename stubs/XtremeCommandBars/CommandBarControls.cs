// A stand-in for the ActiveX command-bars control, which cannot be had here: each control is a ToolStrip item.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxXtremeCommandBars;

namespace XtremeCommandBars
{
	public enum XTPControlType { xtpControlButton, xtpControlPopup, xtpControlSplitButtonPopup, xtpControlCheckBox, xtpControlGallery, xtpControlPopupColor, xtpControlColorSelector }
	public enum XTPButtonStyle { xtpButtonAutomatic, xtpButtonCaption }
	public enum XTPBarPosition { xtpBarNone, xtpBarPopup }
	public enum XTPBarType { xtpBarTypeNormal }
	public enum XTPTrackPopupFlags { xtpFlagRightButton }

	public class CommandBarControl
	{
		internal AxCommandBars Bars;
		internal XTPControlType Type;
		internal ToolStripItem Item;
		internal CommandBarControl Parent;
		internal bool IconOnly;
		private string caption;
		private bool isChecked, enabled = true, visible = true, beginGroup;
		private XTPButtonStyle style;

		public int Id { get; internal set; }
		public string Category { get; set; }
		public string DescriptionText { get; set; }
		public string Caption { get => caption; set { caption = value; Sync(); } }
		public XTPButtonStyle Style { get => style; set { style = value; Sync(); } }
		public bool Checked { get => isChecked; set { if (isChecked != value) { isChecked = value; Sync(); } } }
		public bool Enabled { get => enabled; set { if (enabled != value) { enabled = value; Sync(); } } }
		public bool Visible { get => visible; set { if (visible != value) { visible = value; Sync(); } } }

		public bool BeginGroup
		{
			get => beginGroup;
			set
			{
				// Turning BeginGroup back to false leaves the separator in place in this stub,
				// while the real control removes the group line. A control that has no item (its
				// list has no strip) gets no separator at all.
				if (value && !beginGroup && Item != null)
					Item.Owner.Items.Insert(Item.Owner.Items.IndexOf(Item), new ToolStripSeparator());
				beginGroup = value;
			}
		}

		public void Execute() => Bars.RaiseExecute(this);

		public override string ToString() => caption.Replace("&", "");

		internal virtual ToolStripItem CreateItem(bool menu)
		{
			ToolStripItem item = menu ? (ToolStripItem) new ToolStripMenuItem() : new ToolStripButton();
			item.Click += delegate { Bars.RaiseExecute(this); };
			return item;
		}

		internal virtual void Sync()
		{
			if (Item == null)
				return;
			Item.Text = caption;
			Item.Enabled = enabled;
			Item.Available = visible;
			Item.DisplayStyle = style == XTPButtonStyle.xtpButtonCaption || Item.Image == null ? ToolStripItemDisplayStyle.Text : IconOnly ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
			if (Item is ToolStripButton button)
				button.Checked = isChecked;
			if (Item is ToolStripMenuItem menuItem)
				menuItem.Checked = isChecked;
		}
	}

	public class CommandBarControls
	{
		internal readonly List<CommandBarControl> List = new List<CommandBarControl>();
		internal AxCommandBars Bars;
		internal CommandBarControl Owner;
		// The strip or menu that shows the controls, if any.
		internal ToolStrip Strip;
		// New items go before this one (the next group); null appends.
		internal ToolStripItem Before;
		internal bool RightAligned;

		internal CommandBarControls(AxCommandBars bars, ToolStrip strip)
		{
			Bars = bars;
			Strip = strip;
			if (strip is ToolStripDropDown)
				((ToolStripDropDown) strip).Opening += delegate { Bars.RaiseUpdate(List); };
		}

		public int Count => List.Count;

		/// <summary>
		/// This stub ignores before and temporary: the control is appended (or placed ahead of
		/// Controls.Before) and kept. In the real Add, Before is the position the new control is
		/// inserted at, and Temporary marks a control that is not saved.
		/// </summary>
		public CommandBarControl Add(XTPControlType type, int id, string caption, int before, bool temporary) => Add(type, id, caption, false, "");

		public CommandBarControl Add(XTPControlType type, int id, string caption, bool beginGroup, string description)
		{
			CommandBarControl control = type == XTPControlType.xtpControlGallery ? new CommandBarGallery()
				: type == XTPControlType.xtpControlColorSelector ? new CommandBarControlColorSelector()
				: type == XTPControlType.xtpControlPopupColor ? new CommandBarPopupColor()
				: type == XTPControlType.xtpControlPopup || type == XTPControlType.xtpControlSplitButtonPopup ? new CommandBarPopup()
				: new CommandBarControl();
			control.Bars = Bars;
			control.Type = type;
			control.Id = id;
			control.DescriptionText = description;
			control.Parent = Owner;
			List.Add(control);
			if (Strip != null)
			{
				// A 32-pixel icon makes a large button, its caption below.
				ToolStripItem item = control.Item = control.CreateItem(Strip is ToolStripDropDown);
				item.Image = Bars.Icons.Get(id);
				if (item.Image != null && item.Image.Height > 16)
				{
					item.ImageScaling = ToolStripItemImageScaling.None;
					item.TextImageRelation = TextImageRelation.ImageAboveText;
				}
				item.MouseEnter += delegate { Bars.ShowTip(control); };
				item.MouseLeave += delegate { Bars.ShowTip(null); };
				item.MouseDown += delegate { Bars.ShowTip(null); };
				if (RightAligned)
					item.Alignment = ToolStripItemAlignment.Right;
				Strip.Items.Insert(Before == null ? Strip.Items.Count : Strip.Items.IndexOf(Before), item);
			}
			control.Caption = caption;
			control.BeginGroup = beginGroup;
			return control;
		}

		internal void Remove(CommandBarControl control)
		{
			List.Remove(control);
			Strip.Items.Remove(control.Item);
		}
	}

	public class CommandBarPopup : CommandBarControl
	{
		public CommandBar CommandBar { get; private set; }

		internal override ToolStripItem CreateItem(bool menu)
		{
			ToolStripDropDownItem item;
			if (menu)
				item = new ToolStripMenuItem();
			else if (Type == XTPControlType.xtpControlPopup)
				item = new ToolStripDropDownButton();
			else
			{
				item = new SplitButton();
				((ToolStripSplitButton) item).ButtonClick += delegate { Bars.RaiseExecute(this); };
			}
			CommandBar = new CommandBar(Bars, item.DropDown);
			CommandBar.Controls.Owner = this;
			return item;
		}
	}

	// Mono's split button finds its arrow in the strip's top row only; this moves a click there.
	internal class SplitButton : ToolStripSplitButton
	{
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e.X >= Bounds.Right - DropDownButtonWidth ? new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y - Bounds.Y, e.Delta) : e);
		}
	}

	public class CommandBarPopupColor : CommandBarPopup
	{
		private uint? color;

		// An OLE colour; the button shows it as a bar under its icon.
		public uint Color
		{
			get => color ?? 0;
			set
			{
				if (color == value)
					return;
				color = value;
				Bitmap bmp = new Bitmap(16, 16);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					Image icon = Bars.Icons.Get(Id);
					if (icon != null)
						g.DrawImage(icon, 0, 0, 16, 12);
					using (SolidBrush brush = new SolidBrush(ColorTranslator.FromOle((int) value)))
						g.FillRectangle(brush, 0, 12, 16, 4);
				}
				Item.Image = bmp;
				Sync();
			}
		}
	}

	public class CommandBar
	{
		internal AxCommandBars Bars;

		internal CommandBar(AxCommandBars bars, ToolStrip strip)
		{
			Bars = bars;
			Controls = new CommandBarControls(bars, strip);
		}

		public CommandBarControls Controls { get; }
		public bool EnableAnimation { get; set; }

		// Shows the bar as a context menu, at the mouse when x and y are null.
		public void ShowPopup(XTPTrackPopupFlags flags, object x, object y)
		{
			((ContextMenuStrip) Controls.Strip).Show(x == null ? Cursor.Position : new Point(Convert.ToInt32(x), Convert.ToInt32(y)));
		}
	}

	public class RibbonTab
	{
		internal RibbonBar Bar;
		internal TabPage Page;
		internal ToolStrip Strip;
		internal readonly List<CommandBarControls> Groups = new List<CommandBarControls>();

		public int Id { get; set; }

		public bool Visible
		{
			get => Bar.Tabs.TabPages.Contains(Page);
			set
			{
				if (value == Visible)
					return;
				if (value)
					Bar.Tabs.TabPages.Insert(Bar.AllTabs.GetRange(0, Bar.AllTabs.IndexOf(this)).FindAll(t => t.Visible).Count, Page);
				else
					Bar.Tabs.TabPages.Remove(Page);
			}
		}

		// A group is a caption on the tab's strip followed by its controls.
		public CommandBarControls AddGroup(string caption)
		{
			if (Strip.Items.Count > 0)
				Strip.Items.Add(new ToolStripSeparator());
			Strip.Items.Add(new ToolStripLabel(caption) {ForeColor = SystemColors.ControlDarkDark});
			if (Groups.Count > 0)
				Groups[Groups.Count - 1].Before = Strip.Items[Strip.Items.Count - 2];
			Groups.Add(new CommandBarControls(Bar.Bars, Strip));
			return Groups[Groups.Count - 1];
		}
	}

	public class RibbonBar : CommandBar
	{
		internal readonly ToolStrip Row = new ToolStrip();
		internal readonly TabControl Tabs = new TabControl();
		internal readonly List<RibbonTab> AllTabs = new List<RibbonTab>();
		// The tab control, 9604: Execute when the selected tab changes.
		internal readonly CommandBarControl TabControl = new CommandBarControl();
		internal bool FrameTheme;
		private int fontHeight;

		internal RibbonBar(AxCommandBars bars) : base(bars, new ToolStrip())
		{
			Controls.Strip = Row;
			Controls.RightAligned = true;
			Row.GripStyle = ToolStripGripStyle.Hidden;
			Row.Dock = DockStyle.Top;
			Tabs.Dock = DockStyle.Fill;
			TabControl.Bars = bars;
			TabControl.Id = 9604;
			Tabs.SelectedIndexChanged += delegate { Bars.RaiseExecute(TabControl); };
		}

		// The ribbon font's height in pixels; 0 is the default font.
		public int FontHeight { get => fontHeight; set { fontHeight = value; Bars.RecalcLayout(); } }

		public RibbonTab AddTab(string caption)
		{
			RibbonTab tab = new RibbonTab {Bar = this, Page = new TabPage(caption)};
			tab.Strip = new ToolStrip {GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.Flow, Dock = DockStyle.Fill};
			tab.Page.Controls.Add(tab.Strip);
			AllTabs.Add(tab);
			Tabs.TabPages.Add(tab.Page);
			return tab;
		}

		public RibbonTab FindTab(int id) => AllTabs.Find(t => t.Id == id);

		// The File button at the left of the tab row, a popup.
		public CommandBarPopup AddSystemButton(int id, string caption)
		{
			CommandBarPopup file = (CommandBarPopup) AddLeft(XTPControlType.xtpControlPopup, id, caption, Row.Items.Count > 0 ? Row.Items[0] : null);
			file.IconOnly = true;
			file.Sync();
			return file;
		}

		// A control at the left of the tab row.
		internal CommandBarControl AddLeft(XTPControlType type, int id, string caption, ToolStripItem before)
		{
			Controls.RightAligned = false;
			Controls.Before = before;
			CommandBarControl control = Controls.Add(type, id, caption, -1, false);
			Controls.RightAligned = true;
			Controls.Before = null;
			return control;
		}

		public void RedrawBar() => Bars.Refresh();

		public void EnableFrameTheme() => FrameTheme = true;
	}

	public class StatusBar
	{
		internal readonly StatusStrip Strip = new StatusStrip();
		internal AxCommandBars Bars;
		private static IntPtr display;
		private bool visible;

		public bool Visible { get => visible; set { visible = Strip.Visible = value; Bars.RecalcLayout(); } }

		// Pane 0 stretches and shows descriptions; 59137 to 59139 show CAP, NUM and SCRL.
		public void AddPane(int id)
		{
			Strip.Items.Add(new ToolStripStatusLabel {Tag = id, Spring = id == 0, AutoSize = id == 0, Width = 40, TextAlign = ContentAlignment.MiddleLeft});
		}

		internal void Refresh(string description)
		{
			foreach (ToolStripStatusLabel pane in Strip.Items)
			{
				int id = (int) pane.Tag;
				if (id == 0)
					pane.Text = description;
				else if (id >= 59137 && id <= 59139)
					pane.Text = Locked(id - 59137) ? new string[] {"CAP", "NUM", "SCRL"}[id - 59137] : "";
			}
		}

		// Mono's Control.IsKeyLocked answers false, so the lights are read from the X server.
		[DllImport("libX11")]
		private static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11")]
		private static extern int XkbGetIndicatorState(IntPtr display, uint device, out uint state);

		private static bool Locked(int light)
		{
			const uint XkbUseCoreKbd = 0x100;
			uint state;
			if (display == IntPtr.Zero)
				display = XOpenDisplay(IntPtr.Zero);
			XkbGetIndicatorState(display, XkbUseCoreKbd, out state);
			return (state & (1u << light)) != 0;
		}
	}
}
