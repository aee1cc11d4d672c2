// A stand-in for the ActiveX command-bars control (XtremeCommandBars), which cannot be had here.
// Built on Windows Forms: each command-bar control is shown by a ToolStrip item.
using System;
using System.Collections;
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

		public int Id { get; set; }
		public string Category { get; set; }
		public string DescriptionText { get; set; }
		public string Caption { get { return caption; } set { caption = value; Sync(); } }
		public XTPButtonStyle Style { get { return style; } set { style = value; Sync(); } }
		public bool Checked { get { return isChecked; } set { if (isChecked != value) { isChecked = value; Sync(); } } }
		public bool Enabled { get { return enabled; } set { if (enabled != value) { enabled = value; Sync(); } } }
		public bool Visible { get { return visible; } set { if (visible != value) { visible = value; Sync(); } } }

		public bool BeginGroup
		{
			get { return beginGroup; }
			set
			{
				if (value && !beginGroup && Item != null)
					Item.Owner.Items.Insert(Item.Owner.Items.IndexOf(Item), new ToolStripSeparator());
				beginGroup = value;
			}
		}

		/// <summary>Raises Execute as a click does.</summary>
		public void Execute()
		{
			Bars.RaiseExecute(this);
		}

		public override string ToString()
		{
			return caption.Replace("&", "");
		}

		/// <summary>Makes the widget that shows this control, in a menu or on a strip.</summary>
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
			if (Item is ToolStripButton)
				((ToolStripButton) Item).Checked = isChecked;
			if (Item is ToolStripMenuItem)
				((ToolStripMenuItem) Item).Checked = isChecked;
		}
	}

	public class CommandBarControls : IEnumerable
	{
		internal readonly List<CommandBarControl> List = new List<CommandBarControl>();
		internal AxCommandBars Bars;
		internal CommandBarControl Owner;
		/// <summary>The strip or menu that shows the controls; null for a list that is not shown.</summary>
		internal ToolStrip Strip;
		/// <summary>New items go before this one (the next group's label); null appends.</summary>
		internal ToolStripItem Before;
		internal bool RightAligned;

		internal CommandBarControls(AxCommandBars bars, ToolStrip strip)
		{
			Bars = bars;
			Strip = strip;
			if (strip is ToolStripDropDown)
				((ToolStripDropDown) strip).Opening += delegate { Bars.RaiseUpdate(List); };
		}

		public int Count { get { return List.Count; } }

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}

		public CommandBarControl Add(XTPControlType type, int id, string caption, int before, bool temporary)
		{
			return Add(type, id, caption, false, "");
		}

		public CommandBarControl Add(XTPControlType type, int id, string caption, bool beginGroup, string description)
		{
			CommandBarControl control;
			if (type == XTPControlType.xtpControlGallery)
				control = new CommandBarGallery();
			else if (type == XTPControlType.xtpControlColorSelector)
				control = new CommandBarControlColorSelector();
			else if (type == XTPControlType.xtpControlPopupColor)
				control = new CommandBarPopupColor();
			else if (type == XTPControlType.xtpControlPopup || type == XTPControlType.xtpControlSplitButtonPopup)
				control = new CommandBarPopup();
			else
				control = new CommandBarControl();
			control.Bars = Bars;
			control.Type = type;
			control.Id = id;
			control.DescriptionText = description;
			control.Parent = Owner;
			List.Add(control);
			if (Strip != null)
			{
				control.Item = control.CreateItem(Strip is ToolStripDropDown);
				control.Item.Image = Bars.Icons.Get(id);
				if (control.Item.Image != null && control.Item.Image.Height > 16)
				{
					control.Item.ImageScaling = ToolStripItemImageScaling.None;
					control.Item.TextImageRelation = TextImageRelation.ImageAboveText;
				}
				control.Item.MouseEnter += delegate { Bars.ShowTip(control); };
				control.Item.MouseLeave += delegate { Bars.ShowTip(null); };
				control.Item.MouseDown += delegate { Bars.ShowTip(null); };
				if (RightAligned)
					control.Item.Alignment = ToolStripItemAlignment.Right;
				if (Before != null)
					Strip.Items.Insert(Strip.Items.IndexOf(Before), control.Item);
				else
					Strip.Items.Add(control.Item);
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

	/// <summary>Mono's split button looks for its arrow in the strip's top row only; this moves a click on the arrow there.</summary>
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

		/// <summary>An OLE colour; the button shows it as a bar under its icon.</summary>
		public uint Color
		{
			get { return color ?? 0; }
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

		public CommandBarControls Controls { get; private set; }
		public bool EnableAnimation { get; set; }

		/// <summary>Shows the bar as a context menu, at the mouse when x and y are null.</summary>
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
			get { return Bar.Tabs.TabPages.Contains(Page); }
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

		/// <summary>A group is a caption on the tab's strip followed by its controls.</summary>
		public CommandBarControls AddGroup(string caption)
		{
			ToolStripLabel label = new ToolStripLabel(caption);
			label.ForeColor = SystemColors.ControlDarkDark;
			if (Strip.Items.Count > 0)
				Strip.Items.Add(new ToolStripSeparator());
			Strip.Items.Add(label);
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
		/// <summary>The tab control, id 9604: Execute when the selected tab changes, UpdateEvent while idle.</summary>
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

		/// <summary>The ribbon font's height in pixels; 0 is the default font.</summary>
		public int FontHeight { get { return fontHeight; } set { fontHeight = value; Bars.RecalcLayout(); } }

		public RibbonTab AddTab(string caption)
		{
			RibbonTab tab = new RibbonTab();
			tab.Bar = this;
			tab.Page = new TabPage(caption);
			tab.Strip = new ToolStrip();
			tab.Strip.GripStyle = ToolStripGripStyle.Hidden;
			tab.Strip.LayoutStyle = ToolStripLayoutStyle.Flow;
			tab.Strip.Dock = DockStyle.Fill;
			tab.Page.Controls.Add(tab.Strip);
			AllTabs.Add(tab);
			Tabs.TabPages.Add(tab.Page);
			return tab;
		}

		public RibbonTab FindTab(int id)
		{
			return AllTabs.Find(t => t.Id == id);
		}

		/// <summary>The File button at the left of the tab row, a popup.</summary>
		public CommandBarPopup AddSystemButton(int id, string caption)
		{
			CommandBarPopup file = (CommandBarPopup) AddLeft(XTPControlType.xtpControlPopup, id, caption, Row.Items.Count > 0 ? Row.Items[0] : null);
			file.IconOnly = true;
			file.Sync();
			return file;
		}

		/// <summary>Adds a control at the left of the tab row, before the given item (null appends).</summary>
		internal CommandBarControl AddLeft(XTPControlType type, int id, string caption, ToolStripItem before)
		{
			Controls.RightAligned = false;
			Controls.Before = before;
			CommandBarControl control = Controls.Add(type, id, caption, -1, false);
			Controls.RightAligned = true;
			Controls.Before = null;
			return control;
		}

		public void RedrawBar()
		{
			Bars.Refresh();
		}

		public void EnableFrameTheme()
		{
			FrameTheme = true;
		}
	}

	public class StatusBar
	{
		internal readonly StatusStrip Strip = new StatusStrip();
		internal AxCommandBars Bars;
		private static IntPtr display;
		private bool visible;

		public bool Visible { get { return visible; } set { visible = Strip.Visible = value; Bars.RecalcLayout(); } }

		/// <summary>Pane 0 stretches and shows descriptions; 59137 to 59139 show CAP, NUM and SCRL.</summary>
		public void AddPane(int id)
		{
			ToolStripStatusLabel pane = new ToolStripStatusLabel();
			pane.Tag = id;
			pane.Spring = id == 0;
			pane.TextAlign = ContentAlignment.MiddleLeft;
			pane.AutoSize = id == 0;
			pane.Width = 40;
			Strip.Items.Add(pane);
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

		// Mono's Control.IsKeyLocked answers false under X11, so the lock keys' lights are read from the X server.
		[DllImport("libX11")]
		private static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11")]
		private static extern int XkbGetIndicatorState(IntPtr display, uint device, out uint state);

		/// <summary>Light 0 is Caps Lock, 1 Num Lock, 2 Scroll Lock.</summary>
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
