// A stand-in for the ActiveX command-bars control, which cannot be had here: a ToolStrip and a TabControl as the ribbon.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using XtremeCommandBars;

namespace AxXtremeCommandBars
{
	public class _DCommandBarsEvents_ExecuteEvent
	{
		public CommandBarControl control;
	}

	public class _DCommandBarsEvents_UpdateEvent
	{
		public CommandBarControl control;
	}

	public class _DCommandBarsEvents_ResizeClientEvent
	{
		public int left, top, right, bottom;
	}

	public class _DCommandBarsEvents_CustomizationEvent
	{
		public CustomizeOptions options = new CustomizeOptions();
	}

	public delegate void _DCommandBarsEvents_ExecuteEventHandler(object sender, _DCommandBarsEvents_ExecuteEvent e);
	public delegate void _DCommandBarsEvents_UpdateEventHandler(object sender, _DCommandBarsEvents_UpdateEvent e);
	public delegate void _DCommandBarsEvents_ResizeClientEventHandler(object sender, _DCommandBarsEvents_ResizeClientEvent e);
	public delegate void _DCommandBarsEvents_CustomizationEventHandler(object sender, _DCommandBarsEvents_CustomizationEvent e);

	public class AxImageManager : Control, ISupportInitialize
	{
		public AxImageManager() { Visible = false; }
		public AxHost.State OcxState { get; set; }
		public ImageManagerIcons Icons { get; } = new ImageManagerIcons();
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class AxCommandBars : Control, ISupportInitialize, IMessageFilter
	{
		private RibbonBar ribbon;
		internal readonly CommandBarControls QuickAccess;
		private XTPVisualTheme theme = XTPVisualTheme.xtpThemeResource;
		private string hover = "";
		private bool mirrored;
		internal readonly Dictionary<string, CommandBar> Popups = new Dictionary<string, CommandBar>();
		private readonly Timer idle = new Timer();
		private readonly ToolTip tip = new ToolTip();

		public AxCommandBars()
		{
			DesignerControls = new CommandBarControls(this, null);
			QuickAccess = new CommandBarControls(this, null);
			PaintManager = new PaintManager {Bars = this};
			StatusBar = new XtremeCommandBars.StatusBar {Bars = this};
			idle.Interval = 100;
			idle.Tick += Idle;
		}

		/// <summary>
		/// In this stub OcxState is only stored, and BeginInit and EndInit do nothing. In an AxHost
		/// wrapper, the state set between BeginInit and EndInit is applied to the ActiveX control.
		/// </summary>
		public AxHost.State OcxState { get; set; }
		public void BeginInit() { }
		public void EndInit() { }

		public event _DCommandBarsEvents_ExecuteEventHandler Execute;
		public event _DCommandBarsEvents_UpdateEventHandler UpdateEvent;
		public event EventHandler ResizeEvent;
		public event _DCommandBarsEvents_ResizeClientEventHandler ResizeClient;
		public event _DCommandBarsEvents_CustomizationEventHandler Customization;

		public CommandBar ActiveMenuBar => ribbon;
		public CommandBarControls DesignerControls { get; }
		public ToolTipContext ToolTipContext { get; } = new ToolTipContext();
		public PaintManager PaintManager { get; }
		public KeyBindings KeyBindings { get; } = new KeyBindings();
		public XtremeCommandBars.StatusBar StatusBar { get; }
		public CommandBarsOptions Options { get; } = new CommandBarsOptions();
		public ImageManagerIcons Icons { get; } = new ImageManagerIcons();

		public XTPVisualTheme VisualTheme
		{
			get => theme;
			set { theme = value; PaintManager.RefreshMetrics(); Apply(); }
		}

		public bool CtlRightToLeft { get; set; }

		// Makes the ribbon the active menu bar, docked at the top of the form.
		public RibbonBar AddRibbonBar(string name)
		{
			ribbon = new RibbonBar(this);
			Dock = DockStyle.Top;
			Controls.Add(ribbon.Tabs);
			Controls.Add(ribbon.Row);
			Parent.Controls.Add(StatusBar.Strip);
			Parent.Resize += delegate { RecalcLayout(); };
			Application.AddMessageFilter(this);
			PaintManager.RefreshMetrics();
			idle.Start();
			return ribbon;
		}

		// A popup bar; it takes the place of an earlier bar of the same name.
		public CommandBar Add(string name, XTPBarPosition position)
		{
			CommandBar bar;
			if (Popups.TryGetValue(name, out bar))
				bar.Controls.Strip.Dispose();
			return Popups[name] = new CommandBar(this, new ContextMenuStrip());
		}

		public CommandBarGalleryItems CreateGalleryItems(int id) => new CommandBarGalleryItems();

		public CommandBarControl FindControl(XTPControlType type, int id, bool visible, bool recursive) =>
			AllControls(recursive).FirstOrDefault(c => c.Type == type && c.Id == id && (c.Visible || !visible));

		private IEnumerable<CommandBarControl> AllControls(bool recursive) =>
			new[] {ribbon.Controls, QuickAccess}.Concat(ribbon.AllTabs.SelectMany(t => t.Groups)).SelectMany(list => Walk(list, recursive));

		private static IEnumerable<CommandBarControl> Walk(CommandBarControls list, bool recursive) =>
			list.List.SelectMany(c => new[] {c}.Concat(recursive && c is CommandBarPopup popup ? Walk(popup.CommandBar.Controls, true) : new CommandBarControl[0]));

		internal void RaiseExecute(CommandBarControl control)
		{
			if (control.Enabled)
				Execute?.Invoke(this, new _DCommandBarsEvents_ExecuteEvent {control = control});
		}

		internal void RaiseUpdate(IEnumerable<CommandBarControl> controls)
		{
			foreach (CommandBarControl control in controls.ToArray())
				UpdateEvent?.Invoke(this, new _DCommandBarsEvents_UpdateEvent {control = control});
		}

		// While idle: UpdateEvent for the controls on screen; the status panes.
		private void Idle(object sender, EventArgs e)
		{
			RaiseUpdate(ribbon.Controls.List.Concat(QuickAccess.List).Append(ribbon.TabControl));
			RibbonTab tab = ribbon.AllTabs.Find(t => t.Page == ribbon.Tabs.SelectedTab);
			if (tab != null)
				RaiseUpdate(tab.Groups.SelectMany(g => g.List));
			StatusBar.Refresh(hover);
		}

		// The control under the mouse: its description in the status bar, a tooltip.
		internal void ShowTip(CommandBarControl control)
		{
			hover = control == null ? "" : control.DescriptionText ?? "";
			StatusBar.Refresh(hover);
			tip.Hide(this);
			if (control == null || control.Item.Owner is ToolStripDropDown)
				return;
			bool both = ToolTipContext.ShowTitle && hover != "";
			tip.BackColor = ToolTipContext.Style == XTPToolTipStyle.xtpToolTipLuna ? Color.FromArgb(255, 255, 225) : Color.FromArgb(228, 236, 247);
			tip.ToolTipTitle = both ? control.ToString() : "";
			Point at = PointToClient(control.Item.Owner.PointToScreen(new Point(control.Item.Bounds.Left, control.Item.Bounds.Bottom + 2)));
			tip.Show(both ? hover : control.ToString(), this, at, 5000);
		}

		public void GetClientRect(out int left, out int top, out int right, out int bottom)
		{
			left = 0;
			top = ribbon == null ? 0 : Bottom;
			right = Parent.ClientSize.Width;
			bottom = Parent.ClientSize.Height - (StatusBar.Visible ? StatusBar.Strip.Height : 0);
		}

		public void RecalcLayout()
		{
			Apply();
			_DCommandBarsEvents_ResizeClientEvent e = new _DCommandBarsEvents_ResizeClientEvent();
			GetClientRect(out e.left, out e.top, out e.right, out e.bottom);
			ResizeEvent?.Invoke(this, EventArgs.Empty);
			ResizeClient?.Invoke(this, e);
		}

		// The theme's colours, the ribbon font, the icon size and the direction.
		private void Apply()
		{
			if (ribbon == null)
				return;
			Font = ribbon.FontHeight == 0 ? Parent.Font : new Font(Parent.Font.FontFamily, ribbon.FontHeight, GraphicsUnit.Pixel);
			RightToLeft = StatusBar.Strip.RightToLeft = CtlRightToLeft ? RightToLeft.Yes : RightToLeft.No;
			if (mirrored != CtlRightToLeft)
			{
				// The tab row's ends and the order of the status panes swap.
				mirrored = CtlRightToLeft;
				foreach (ToolStripItem item in ribbon.Row.Items)
					item.Alignment = item.Alignment == ToolStripItemAlignment.Left ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
				ToolStripItem[] panes = StatusBar.Strip.Items.Cast<ToolStripItem>().Reverse().ToArray();
				StatusBar.Strip.Items.Clear();
				StatusBar.Strip.Items.AddRange(panes);
			}
			StatusBar.Strip.BackColor = PaintManager.Status;
			int icon = PaintManager.AutoResizeIcons ? Math.Max(16, Font.Height) : 16;
			int page = 0;
			foreach (ToolStrip strip in ribbon.AllTabs.Select(t => t.Strip).Concat(new ToolStrip[] {ribbon.Row}))
			{
				strip.Font = Font;
				strip.RenderMode = ToolStripRenderMode.System;
				strip.ShowItemToolTips = false;
				strip.BackColor = strip.Parent.BackColor = PaintManager.Ribbon;
				strip.ImageScalingSize = new Size(icon, icon);
				if (strip.LayoutSettings is FlowLayoutSettings)
					((FlowLayoutSettings) strip.LayoutSettings).FlowDirection = CtlRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
				strip.PerformLayout();
				if (strip != ribbon.Row)
					page = Math.Max(page, strip.GetPreferredSize(new Size(ribbon.Tabs.DisplayRectangle.Width, 0)).Height);
			}
			Height = ribbon.Row.Height + ribbon.Tabs.Height - ribbon.Tabs.DisplayRectangle.Height + page;
			Parent.Invalidate(true);
		}

		public void AboutBox()
		{
			MessageBox.Show("Command bars: a Windows Forms stand-in for the ActiveX command-bars control, which cannot be had here.", "About Command Bars");
		}

		// A Quick Access Toolbar at the left of the tab row, with a Customize entry (9607).
		public void EnableCustomization(bool enable)
		{
			if (!enable || QuickAccess.Strip != null)
				return;
			CommandBarPopup menu = (CommandBarPopup) ribbon.AddLeft(XTPControlType.xtpControlPopup, 0, "Quick Access", null);
			menu.CommandBar.Controls.Add(XTPControlType.xtpControlButton, 9607, "&Customize Quick Access Toolbar...", -1, false);
			QuickAccess.Strip = ribbon.Row;
			QuickAccess.Before = menu.Item;
		}

		// Raises Customization, then shows the commands and, when asked, the Quick Access page (3).
		public void ShowCustomizeDialog(int page)
		{
			_DCommandBarsEvents_CustomizationEvent e = new _DCommandBarsEvents_CustomizationEvent();
			Customization?.Invoke(this, e);
			using (Form dialog = new Form())
			{
				TabControl pages = new TabControl {Dock = DockStyle.Fill};
				pages.TabPages.Add(CommandsPage("Commands", false));
				if (e.options.ShowRibbonQuickAccessPage)
				{
					pages.TabPages.Add(CommandsPage("Quick Access Toolbar", true));
					if (page == 3)
						pages.SelectedIndex = 1;
				}
				dialog.Text = "Customize";
				dialog.ClientSize = new Size(480, 320);
				Button close = new Button {Text = "Close", Dock = DockStyle.Bottom};
				dialog.CancelButton = close;
				dialog.Controls.Add(pages);
				dialog.Controls.Add(close);
				dialog.ShowDialog(FindForm());
			}
		}

		// The commands by category; the Quick Access page adds and removes toolbar commands.
		private TabPage CommandsPage(string text, bool quickAccessPage)
		{
			TabPage page = new TabPage(text);
			TreeView commands = new TreeView {Bounds = new Rectangle(8, 8, 200, 268)};
			foreach (IGrouping<string, CommandBarControl> category in DesignerControls.List.GroupBy(c => c.Category))
				commands.Nodes.Add(new TreeNode(category.Key, category.Select(c => new TreeNode(c.ToString()) {Tag = c}).ToArray()));
			commands.ExpandAll();
			page.Controls.Add(commands);
			if (!quickAccessPage)
				return page;
			ListBox toolbar = new ListBox {Bounds = new Rectangle(264, 8, 200, 268)};
			Button add = new Button {Bounds = new Rectangle(216, 100, 40, 24), Text = ">>"};
			Button remove = new Button {Bounds = new Rectangle(216, 132, 40, 24), Text = "<<"};
			toolbar.Items.AddRange(QuickAccess.List.ToArray());
			add.Click += delegate
			{
				CommandBarControl command = commands.SelectedNode == null ? null : (CommandBarControl) commands.SelectedNode.Tag;
				if (command != null)
					toolbar.Items.Add(QuickAccess.Add(command.Type, command.Id, command.Caption, false, command.DescriptionText));
			};
			remove.Click += delegate
			{
				CommandBarControl command = (CommandBarControl) toolbar.SelectedItem;
				if (command != null)
				{
					QuickAccess.Remove(command);
					toolbar.Items.Remove(command);
				}
			};
			page.Controls.AddRange(new Control[] {toolbar, add, remove});
			return page;
		}

		// The Quick Access commands and the selected tab, under HKCU\Software\company\app\key.
		public void SaveCommandBars(string company, string app, string key)
		{
			using (RegistryKey layout = Registry.CurrentUser.CreateSubKey(@"Software\" + company + @"\" + app + @"\" + key))
			{
				layout.SetValue("QuickAccess", QuickAccess.List.Select(c => c.Id + "," + c.Caption).ToArray());
				layout.SetValue("SelectedTab", ribbon.AllTabs.FindIndex(t => t.Page == ribbon.Tabs.SelectedTab));
			}
		}

		public void LoadCommandBars(string company, string app, string key)
		{
			using (RegistryKey layout = Registry.CurrentUser.OpenSubKey(@"Software\" + company + @"\" + app + @"\" + key))
			{
				if (layout == null)
					return;
				foreach (string command in (string[]) layout.GetValue("QuickAccess", new string[0]))
					QuickAccess.Add(XTPControlType.xtpControlButton, int.Parse(command.Split(',')[0]), command.Substring(command.IndexOf(',') + 1), false, "");
				int tab = (int) layout.GetValue("SelectedTab", -1);
				if (tab >= 0 && tab < ribbon.AllTabs.Count && ribbon.AllTabs[tab].Visible)
					ribbon.Tabs.SelectedTab = ribbon.AllTabs[tab].Page;
			}
		}

		// A key binding pressed anywhere in the form raises Execute and goes no further.
		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			const int WM_KEYDOWN = 0x100;
			if (m.Msg != WM_KEYDOWN || !KeyBindings.Map.TryGetValue((Keys) (m.WParam.ToInt64() & 0xFFFF) | ModifierKeys, out int id) || Control.FromChildHandle(m.HWnd)?.FindForm() != FindForm())
				return false;
			CommandBarControl control = AllControls(true).FirstOrDefault(c => c.Id == id);
			RaiseExecute(control ?? new CommandBarControl {Bars = this, Id = id});
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				idle.Dispose();
				tip.Dispose();
				Application.RemoveMessageFilter(this);
			}
			base.Dispose(disposing);
		}
	}
}
