/*
 * Hosts a ribbon-style command bar ActiveX control around a RichTextBox editor and routes the
 * commands the bar raises through switches keyed by control id. Load loads icon strips, builds the
 * ribbon, binds Ctrl shortcuts and a status bar, and then restores a saved layout that Closed
 * writes back under the same keys. CommandBars_Execute acts on a clicked control, changing text
 * formatting, themes or form flags. CommandBars_UpdateEvent reads that same state back into each
 * control's Checked or Enabled property, so the two switches must agree on ids. Color, shape and
 * font galleries are built from id ranges with images keyed by those ids, and DrawItem handlers
 * paint color and font items themselves.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using XtremeCommandBars;
using AxXtremeCommandBars;
namespace RibbonSample
{
	internal partial class frmMain : Form
	{
		public frmMain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposes the designer's component container, which owns ToolTip1, only on an explicit
		/// dispose, then lets the base Form release the hosted controls.
		/// </summary>
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		private System.ComponentModel.IContainer components;

		public System.Windows.Forms.ToolTip ToolTip1;
		private AxXtremeCommandBars.AxImageManager ImageManagerGalleryStyles;
		private AxXtremeCommandBars.AxImageManager imFonts;

		public System.Drawing.Point CurrentMousePosition;
		/// <summary>
		/// Toggled by the table commands in CommandBars_Execute and applied to the table tabs only
		/// when CommandBars_UpdateEvent handles control 9604.
		/// </summary>
		private bool bShowTableContextTabs;
		/// <summary>
		/// Toggled by command 2778 and applied to the chart tabs in the same 9604 update branch as
		/// the table flag.
		/// </summary>
		private bool bShowChartContextTabs;

		/// <summary>
		/// Id of the last gallery item picked in control 2006; Execute writes it and UpdateEvent
		/// pushes it back as the gallery's CheckedItem so the check mark follows the selection.
		/// </summary>
		private int SelectedStyle = 0;

		public XtremeCommandBars.CommandBarGalleryItems ItemsStyles;
		public XtremeCommandBars.CommandBarGalleryItems GalleryShapeItems;
		public XtremeCommandBars.CommandBarGalleryItems GalleryColorItems;
		public XtremeCommandBars.CommandBarGalleryItems GalleryLargeColorItems;
		public XtremeCommandBars.CommandBarsGlobalSettings CommandBarsGlobalSettings;

		/// <summary>
		/// Its Style is switched between automatic and caption by the Office 2007 style commands.
		/// </summary>
		public XtremeCommandBars.CommandBarPopup ControlFile;
		public AxXtremeCommandBars.AxCommandBars CommandBars;
		private RichTextBox txtClient;
		/// <summary>
		/// Ribbon font heights indexed by control id minus 32883, so ids 32883 to 32886 map to 0,
		/// 11, 13 and 16; any other id would index outside the array, which is why only those four
		/// cases read it.
		/// </summary>
		private int[] FontSizes = new int[]{0, 11, 13, 16}; 
		private XtremeCommandBars.CommandBarGalleryItems ItemsFontToDraw;
		#region "Windows Form Designer generated code"
		
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.CommandBars = new AxXtremeCommandBars.AxCommandBars();
			this.txtClient = new System.Windows.Forms.RichTextBox();
			this.ImageManagerGalleryStyles = new AxXtremeCommandBars.AxImageManager();
			this.imFonts = new AxXtremeCommandBars.AxImageManager();
			((System.ComponentModel.ISupportInitialize) this.CommandBars).BeginInit();
			((System.ComponentModel.ISupportInitialize) this.ImageManagerGalleryStyles).BeginInit();
			((System.ComponentModel.ISupportInitialize) this.imFonts).BeginInit();
			this.SuspendLayout();
			this.CommandBars.Enabled = true;
			this.CommandBars.Location = new System.Drawing.Point(16, 8);
			this.CommandBars.Name = "CommandBars";
			this.CommandBars.OcxState = ((System.Windows.Forms.AxHost.State) (resources.GetObject("CommandBars.OcxState")));
			this.CommandBars.Size = new System.Drawing.Size(24, 24);
			this.CommandBars.TabIndex = 1;
			this.CommandBars.Execute += new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEventHandler(this.CommandBars_Execute);
			this.CommandBars.UpdateEvent += new AxXtremeCommandBars._DCommandBarsEvents_UpdateEventHandler(this.CommandBars_UpdateEvent);
			this.CommandBars.ResizeEvent += new System.EventHandler(this.CommandBars_ResizeEvent);
			this.CommandBars.ResizeClient += new AxXtremeCommandBars._DCommandBarsEvents_ResizeClientEventHandler(this.CommandBars_ResizeClient);
			this.CommandBars.Customization += new AxXtremeCommandBars._DCommandBarsEvents_CustomizationEventHandler(this.CommandBars_Customization);
			this.txtClient.Location = new System.Drawing.Point(128, 72);
			this.txtClient.Name = "txtClient";
			this.txtClient.Size = new System.Drawing.Size(592, 376);
			this.txtClient.TabIndex = 2;
			this.txtClient.Text = "";
			this.txtClient.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtClient_MouseUp);
			this.ImageManagerGalleryStyles.Enabled = true;
			this.ImageManagerGalleryStyles.Location = new System.Drawing.Point(64, 8);
			this.ImageManagerGalleryStyles.Name = "ImageManagerGalleryStyles";
			this.ImageManagerGalleryStyles.OcxState = ((System.Windows.Forms.AxHost.State) (resources.GetObject("ImageManagerGalleryStyles.OcxState")));
			this.ImageManagerGalleryStyles.Size = new System.Drawing.Size(24, 24);
			this.ImageManagerGalleryStyles.TabIndex = 3;
			this.imFonts.Enabled = true;
			this.imFonts.Location = new System.Drawing.Point(16, 53);
			this.imFonts.Name = "imFonts";
			this.imFonts.OcxState = ((System.Windows.Forms.AxHost.State) (resources.GetObject("imFonts.OcxState")));
			this.imFonts.Size = new System.Drawing.Size(24, 24);
			this.imFonts.TabIndex = 4;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(960, 551);
			this.Controls.Add(this.imFonts);
			this.Controls.Add(this.ImageManagerGalleryStyles);
			this.Controls.Add(this.txtClient);
			this.Controls.Add(this.CommandBars);
			this.Font = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.Location = new System.Drawing.Point(4, 23);
			this.Name = "frmMain";
			this.Text = "RibbonBar Sample";
			this.Closed += new System.EventHandler(this.frmMain_Closed);
			this.Load += new System.EventHandler(this.frmMain_Load);
			((System.ComponentModel.ISupportInitialize) this.CommandBars).EndInit();
			((System.ComponentModel.ISupportInitialize) this.ImageManagerGalleryStyles).EndInit();
			((System.ComponentModel.ISupportInitialize) this.imFonts).EndInit();
			this.ResumeLayout(false);
		}
		#endregion 
		/// <summary>
		/// Every call re-reads ActiveMenuBar and casts it, so an active menu bar that is not a
		/// RibbonBar throws InvalidCastException.
		/// </summary>
		XtremeCommandBars.RibbonBar RibbonBar()
		{
			return (XtremeCommandBars.RibbonBar) CommandBars.ActiveMenuBar;
		}

		/// <summary>
		/// Fills the customization dialog's control list with File, Edit, Format and Help buttons
		/// whose ids match cases in CommandBars_Execute and CommandBars_UpdateEvent.
		/// </summary>
		private void CommandBars_Customization(Object eventSender, AxXtremeCommandBars._DCommandBarsEvents_CustomizationEvent eventArgs)
		{
				eventArgs.options.ShowRibbonQuickAccessPage = true;

				XtremeCommandBars.CommandBarControls Controls = null;
				XtremeCommandBars.CommandBarControl Control = null;
				Controls = CommandBars.DesignerControls;
				// The list is only filled while empty, so reopening the customize dialog does not
				// add a second copy of each button.
				if (Controls.Count == 0)
				{
					// Each Add is followed by Style and Category; the category groups the button
					// under a heading in the dialog.
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4008, "&New", false, "Create a new document");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "File";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4009, "&Open", false, "Open an existing document");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "File";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4010, "&Save", false, "Save the active document");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "File";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4011, "&Print", false, "Print the active document");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "File";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 57606, "Print Set&up", false, "Print Setup");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "File";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4004, "Cu&t", false, "Cut the selection and put it on the Clipboard");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "Edit";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4003, "&Copy", false, "Copy the selection and put it on the Clipboard");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "Edit";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4001, "&Paste", false, "Insert Clipboard contents");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "Edit";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7608, "Bold", false, "");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "Format";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7610, "Italic", false, "");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "Format";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 7611, "Underline", false, "");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "Format";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32803, "Align Left", false, "");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "Format";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32804, "Center", false, "");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "Format";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32805, "Align Right", false, "");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "Format";
					Control = Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4000, "About", false, "");
					Control.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					Control.Category = "Help";
				}
		}

		/// <summary>
		/// Runs when a control is clicked or a key binding fires; the control's Id picks the
		/// action, and ids with no case of their own fall to the message box in the default branch.
		/// </summary>
		private void CommandBars_Execute(object eventSender, AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent eventArgs)
		{
			switch (eventArgs.control.Id)
			{
				case 4000: 
					CommandBars.AboutBox();
					break;
				case 9607: 
					CommandBars.ShowCustomizeDialog(3);
					break;
				case 32834: 
					CommandBars.VisualTheme = XtremeCommandBars.XTPVisualTheme.xtpThemeOffice2003;
					CommandBars.ToolTipContext.Style = XtremeCommandBars.XTPToolTipStyle.xtpToolTipLuna;
					break;
				case 32835: 
					CommandBars.VisualTheme = XtremeCommandBars.XTPVisualTheme.xtpThemeResource;
					CommandBars.ToolTipContext.Style = XtremeCommandBars.XTPToolTipStyle.xtpToolTipOffice2007;
					break;
				case 7608: 
					// XOR flips only the bold bit of the selection's current style, so a second
					// click removes it; family and size come from txtClient.Font, not from the
					// selection's own font.
					txtClient.SelectionFont = new Font(txtClient.Font.FontFamily, txtClient.Font.Size, txtClient.SelectionFont.Style ^ FontStyle.Bold);
					break;
				case 7610: 
					txtClient.SelectionFont = new Font(txtClient.Font.FontFamily, txtClient.Font.Size, txtClient.SelectionFont.Style ^ FontStyle.Italic);
					break;
				case 7611: 
					txtClient.SelectionFont = new Font(txtClient.Font.FontFamily, txtClient.Font.Size, txtClient.SelectionFont.Style ^ FontStyle.Underline);
					break;
				case 32803: 
					txtClient.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Left;
					break;
				case 32804: 
					txtClient.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Center;
					break;
				case 32805: 
					txtClient.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Right;
					break;
				case 2807: 
				case 2808: 
				case 2809: 
				case 2810: 
				case 2811: 
				case 2812: 
					// These ids behave as plain check toggles; the new state lives only on the
					// control itself.
					eventArgs.control.Checked = !eventArgs.control.Checked;
					break;
				case 32832: 
				case 32833: 
				case 32777: 
				case 2795: 
				case 22950: 
				case 10022: 
				case 2796: 
				case 2797: 
				case 2798: 
				case 2799: 
				case 2800: 
				case 2801: 
				case 2802: 
				case 2803: 
				case 2804: 
				case 2805: 
				case 4001: 
				case 4003: 
				case 4004: 
				case 4008: 
				case 4009: 
				case 4010: 
				case 4011: 
				case 7609: 
				case 7612: 
				case 7616: 
				case 7620: 
				case 7621: 
				case 7622: 
				case 7623: 
				case 32808: 
				case 32809: 
				case 32810: 
				case 32812: 
				case 32813: 
				case 32814: 
				case 32815: 
				case 32816: 
				case 32817: 
				case 32818: 
				case 32819: 
				case 32820: 
				case 32821: 
				case 32822: 
				case 32823: 
				case 32824: 
				case 32825: 
				case 32826: 
				case 32827: 
				case 32828: 
				case 32829: 
				case 32831: 
				case 165386: 
				case 165387: 
				case 165388: 
				case 165389: 
				case 165390: 
				case 165391: 
				case 165392: 
				case 165393: 
				case 165394: 
				case 165395: 
				case 165396: 
				case 165397: 
				case 165398: 
				case 165399: 
				case 165400: 
				case 165401: 
				case 165402: 
				case 165403: 
				case 165404: 
				case 165405: 
				case 165406: 
				case 165407: 
				case 165408: 
				case 165409: 
				case 165410: 
				case 165411: 
				case 165412: 
				case 165413: 
				case 3673: 
				case 58608: 
				case 32768: 
				case 54: 
				case 58: 
				case 59: 
				case 125: 
				case 211: 
				// The ids listed above share this default branch, so they behave exactly like
				// unknown ids and only report their caption.
				default: 
					System.Windows.Forms.MessageBox.Show(eventArgs.control.Caption + " clicked", "Button Clicked");
					break;
				case 2006: 
					// Casts to the gallery interface to read which item the user chose; a click
					// with no selected item leaves SelectedStyle unchanged.
					ICommandBarGallery gallery = (XtremeCommandBars.ICommandBarGallery) eventArgs.control;
					if (gallery.SelectedItem != null)
						SelectedStyle = gallery.SelectedItem.Id;
					break;
				case 2775: 
				case 2779: 
					// Two ids toggle the same flag, so either one shows or hides the table tabs;
					// the tabs change on the next 9604 update, not here.
					bShowTableContextTabs = !bShowTableContextTabs;
					break;
				case 2778: 
					bShowChartContextTabs = !bShowChartContextTabs;
					break;
				case 1256: 
				case 1257: 
				case 1258: 
				case 1259: 
					break;
				case 9604: 
					// Control 9604 is also the update hook that sets context tab visibility in
					// CommandBars_UpdateEvent.
					System.Diagnostics.Debug.WriteLine("Selected Tab has Changed");
					break;
				case 3806: 
					XtremeCommandBars.CommandBarControlColorSelector control = (XtremeCommandBars.CommandBarControlColorSelector) eventArgs.control;
					// The color selector holds an OLE color, which FromOle turns into a managed
					// Color for the selection.
					txtClient.SelectionColor = ColorTranslator.FromOle(((int) control.Color));
					break;
				case 2806: 
					XtremeCommandBars.CommandBarPopupColor popupColor = (XtremeCommandBars.CommandBarPopupColor) eventArgs.control;
					txtClient.SelectionColor = ColorTranslator.FromOle(((int) popupColor.Color));
					break;
				case 3001: 
					// Each style case builds a fresh global settings object and points
					// Office2007Images at a style library under StylesPath, or at an empty path;
					// RefreshMetrics runs before RecalcLayout so the layout is computed from the
					// refreshed metrics.
					CommandBarsGlobalSettings = new XtremeCommandBars.CommandBarsGlobalSettingsClass();
					CommandBarsGlobalSettings.Office2007Images = StylesPath() + "Office2007Black.dll";
					ControlFile.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					CommandBars.PaintManager.RefreshMetrics();
					CommandBars.RecalcLayout();
					break;
				case 3000: 
					CommandBarsGlobalSettings = new XtremeCommandBars.CommandBarsGlobalSettingsClass();
					CommandBarsGlobalSettings.Office2007Images = "";
					ControlFile.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					CommandBars.PaintManager.RefreshMetrics();
					CommandBars.RecalcLayout();
					break;
				case 3002: 
					CommandBarsGlobalSettings = new XtremeCommandBars.CommandBarsGlobalSettingsClass();
					CommandBarsGlobalSettings.Office2007Images = StylesPath() + "Office2007Aqua.dll";
					ControlFile.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					CommandBars.PaintManager.RefreshMetrics();
					CommandBars.RecalcLayout();
					break;
				case 3005: 
					CommandBarsGlobalSettings = new XtremeCommandBars.CommandBarsGlobalSettingsClass();
					CommandBarsGlobalSettings.Office2007Images = StylesPath() + "Office2007Silver.dll";
					ControlFile.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
					CommandBars.PaintManager.RefreshMetrics();
					CommandBars.RecalcLayout();
					break;
				case 3007: 
					CommandBarsGlobalSettings = new XtremeCommandBars.CommandBarsGlobalSettingsClass();
					CommandBarsGlobalSettings.Office2007Images = StylesPath() + "Office2007White.dll";
					// The White and Scenic styles show the File control as a caption, while the
					// other styles keep it automatic.
					ControlFile.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonCaption;
					CommandBars.PaintManager.RefreshMetrics();
					CommandBars.RecalcLayout();
					break;
				case 3006: 
					CommandBarsGlobalSettings = new XtremeCommandBars.CommandBarsGlobalSettingsClass();
					CommandBarsGlobalSettings.Office2007Images = StylesPath() + "Office2007Scenic.dll";
					ControlFile.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonCaption;
					CommandBars.PaintManager.RefreshMetrics();
					CommandBars.RecalcLayout();
					break;
				case 3004: 
					// The getter and setter both go through RibbonBar(), so the flag flips on the
					// same active ribbon.
					RibbonBar().EnableAnimation = !RibbonBar().EnableAnimation;
					break;
				case 3003: 
					// Mirroring changes the bar layout, so RecalcLayout follows the flag change.
					CommandBars.CtlRightToLeft = !CommandBars.CtlRightToLeft;
					CommandBars.RecalcLayout();
					break;
				case 57665: 
					Close();
					break;
				case 32883: 
				case 32884: 
				case 32885: 
				case 32886: 
					// Maps the clicked size option to a height; for example id 32885 gives index 2
					// and FontHeight 13, while 32883 gives 0.
					int NewHeight = FontSizes[eventArgs.control.Id - 32883];
					RibbonBar().FontHeight = NewHeight;
					break;
				case 32887: 
					// After toggling icon auto-resize, both the layout and the ribbon are redrawn
					// so the icons appear at the new size.
					CommandBars.PaintManager.AutoResizeIcons = !CommandBars.PaintManager.AutoResizeIcons;
					CommandBars.RecalcLayout();
					RibbonBar().RedrawBar();
					break;
			}
		}

		/// <summary>
		/// Keeps the editor inset 30 pixels from each edge of the bar's client rectangle; for a
		/// client rect of left 0, top 100, right 960, bottom 500 the box gets x 30, y 130, width
		/// 900 and height 340.
		/// </summary>
		private void CommandBars_ResizeEvent(object sender, System.EventArgs e)
		{
			int Left = 0;
			int Top = 0;
			int Right = 0;
			int Bottom = 0;
			CommandBars.GetClientRect(out Left, out Top, out Right, out Bottom);

			txtClient.SetBounds(Left + 30, Top + 30, Right - Left - 60, Bottom - Top - 60);

		}

		/// <summary>
		/// Called for each control so its Checked or Enabled state mirrors the editor and form
		/// state; it only reads state, except for the 9604 branch that sets tab visibility.
		/// </summary>
		private void CommandBars_UpdateEvent(object eventSender, AxXtremeCommandBars._DCommandBarsEvents_UpdateEvent eventArgs)
		{
			switch (eventArgs.control.Id)
			{
				case 7608: 
					eventArgs.control.Checked = txtClient.SelectionFont.Bold;
					break;
				case 7610: 
					eventArgs.control.Checked = txtClient.SelectionFont.Italic;
					break;
				case 7611: 
					eventArgs.control.Checked = txtClient.SelectionFont.Underline;
					break;
				case 4004: 
					// Cut and Copy are enabled only while text is selected; Paste has no case
					// here, so its state is not changed.
					eventArgs.control.Enabled = txtClient.SelectionLength != 0;
					break;
				case 4003: 
					eventArgs.control.Enabled = txtClient.SelectionLength != 0;
					break;
				case 32803: 
					eventArgs.control.Checked = txtClient.SelectionAlignment == System.Windows.Forms.HorizontalAlignment.Left;
					break;
				case 32804: 
					eventArgs.control.Checked = txtClient.SelectionAlignment == System.Windows.Forms.HorizontalAlignment.Center;
					break;
				case 32805: 
					eventArgs.control.Checked = txtClient.SelectionAlignment == System.Windows.Forms.HorizontalAlignment.Right;
					break;
				case 2006: 
					XtremeCommandBars.CommandBarGallery gallery = (XtremeCommandBars.CommandBarGallery) eventArgs.control;
					gallery.CheckedItem = SelectedStyle;
					break;
				case 9604:
 					// Tabs 5008 and 5009 follow the table flag and tabs 5010 to 5012 follow the
 					// chart flag; FindTab results are used directly, so these tab ids must exist
 					// on the ribbon.
 					RibbonBar().FindTab(5008).Visible = bShowTableContextTabs;
					RibbonBar().FindTab(5009).Visible = bShowTableContextTabs;
					RibbonBar().FindTab(5010).Visible = bShowChartContextTabs;
					RibbonBar().FindTab(5012).Visible = bShowChartContextTabs;
					RibbonBar().FindTab(5011).Visible = bShowChartContextTabs;
					break;
				case 3004: 
					eventArgs.control.Checked = CommandBars.ActiveMenuBar.EnableAnimation;
					break;
				case 3003: 
					eventArgs.control.Checked = CommandBars.CtlRightToLeft;
					break;
				case 3806: 
					XtremeCommandBars.CommandBarControlColorSelector colorSelector = eventArgs.control as XtremeCommandBars.CommandBarControlColorSelector;
					if (colorSelector != null)
						colorSelector.Color = (uint) (txtClient.SelectionColor != System.Drawing.Color.Black ? ColorTranslator.ToOle(txtClient.SelectionColor) : 0);
					break;
				case 2806: 
					XtremeCommandBars.CommandBarPopupColor popupColor = eventArgs.control as XtremeCommandBars.CommandBarPopupColor;
					if (popupColor != null)
						popupColor.Color = (uint) ColorTranslator.ToOle(txtClient.SelectionColor);
					break;
				case 32834: 
					eventArgs.control.Checked = CommandBars.VisualTheme == XtremeCommandBars.XTPVisualTheme.xtpThemeOffice2003;
					break;
				case 32835: 
					eventArgs.control.Checked = CommandBars.VisualTheme == XtremeCommandBars.XTPVisualTheme.xtpThemeResource;
					break;
				case 32883: 
				case 32884: 
				case 32885: 
				case 32886: 
					// Uses the same index as the Execute branch, so the option whose height equals
					// the ribbon's current FontHeight is the one checked.
					int NewHeight = FontSizes[eventArgs.control.Id - 32883];
					eventArgs.control.Checked = RibbonBar().FontHeight == NewHeight;
					break;
				case 32887: 
					eventArgs.control.Checked = CommandBars.PaintManager.AutoResizeIcons;
					break;
				default: 
					break;
			}
		}

		/// <summary>
		/// Order matters: icons are loaded before the ribbon is built, key bindings and the status
		/// bar come next, and the saved layout is loaded last, after customization is enabled.
		/// </summary>
		private void frmMain_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Passed as the modifier to KeyBindings.Add, so each binding below is Ctrl plus the
			// letter's character code.
			const int FCONTROL = 8;
			string appPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

			Text = System.AppDomain.CurrentDomain.BaseDirectory;
			Text = Environment.CurrentDirectory;
			Text = appPath;

			LoadIcons();
			CreateRibbonBar();
			// Ctrl+N, Ctrl+O and Ctrl+S raise the same ids as the New, Open and Save buttons, so
			// they reach the same Execute cases.
			CommandBars.KeyBindings.Add(FCONTROL, System.Convert.ToInt32('N'), 4008);
			CommandBars.KeyBindings.Add(FCONTROL, System.Convert.ToInt32('O'), 4009);
			CommandBars.KeyBindings.Add(FCONTROL, System.Convert.ToInt32('S'), 4010);

			// Ctrl+X, Ctrl+C and Ctrl+V map to the Cut, Copy and Paste ids, which UpdateEvent
			// enables or disables.
			CommandBars.KeyBindings.Add(FCONTROL, System.Convert.ToInt32('X'), 4004);
			CommandBars.KeyBindings.Add(FCONTROL, System.Convert.ToInt32('C'), 4003);
			CommandBars.KeyBindings.Add(FCONTROL, System.Convert.ToInt32('V'), 4001);

			XtremeCommandBars.StatusBar Status = null;
			Status = CommandBars.StatusBar;
			Status.Visible = true;
			// Pane 0 comes first, ahead of the three indicator panes.
			Status.AddPane(0);
			Status.AddPane(59137); //ID_INDICATOR_CAPS 
			Status.AddPane(59138); //ID_INDICATOR_NUM 
			Status.AddPane(59139); //ID_INDICATOR_SCRL 

			RibbonBar().EnableFrameTheme();
			CommandBars.Options.KeyboardCuesShow = XtremeCommandBars.XTPKeyboardCuesShow.xtpKeyboardCuesShowWindowsDefault;
			bShowTableContextTabs = false;
			bShowChartContextTabs = false;
			CommandBars.EnableCustomization(true);
			// Restores the layout saved in frmMain_Closed; both calls pass the same three keys,
			// with the assembly name as the second, so a change must be made in both places.
			CommandBars.LoadCommandBars("Talterex Software ActiveX Demos", System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, "Layout");
		}

		/// <summary>
		/// Looks for a res folder one, two and then three levels above the executable's folder and
		/// returns the first that exists, falling back to a res folder beside the executable; the
		/// result always ends with a backslash so callers append file names directly.
		/// </summary>
		public string ResourcePath()
		{
			string appPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
			if (System.IO.Directory.Exists(appPath + @"\..\res"))
				return appPath + @"\..\res\";
			else if (System.IO.Directory.Exists(appPath + @"\..\..\res"))
				return appPath + @"\..\..\res\";
			else if (System.IO.Directory.Exists(appPath + @"\..\..\..\res"))
				return appPath + @"\..\..\..\res\";
			return appPath + @"\res\";
		}

		/// <summary>
		/// Same search as ResourcePath but for a Styles folder, used by the Office 2007 style
		/// commands to locate style libraries.
		/// </summary>
		public string StylesPath()
		{
			string appPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
			if (System.IO.Directory.Exists(appPath + @"\..\Styles"))
				return appPath + @"\..\Styles\";
			else if (System.IO.Directory.Exists(appPath + @"\..\..\Styles"))
				return appPath + @"\..\..\Styles\";
			else if (System.IO.Directory.Exists(appPath + @"\..\..\..\Styles"))
				return appPath + @"\..\..\..\Styles\";
			return appPath + @"\Styles\";
		}
		/// <summary>
		/// Loads each icon strip so that its images, in order, are bound to the ids in the matching
		/// array; those ids are the control ids the ribbon uses.
		/// </summary>
		private void LoadIcons()
		{
			CommandBars.Options.UseSharedImageList = false;

			string path = ResourcePath();

			int[] Icons = new int[] {5001, 5002, 5000, 5003};
			// The path has no existence check of its own; it relies on ResourcePath having found
			// the res folder.
			CommandBars.Icons.LoadBitmap(path + "GroupIcons.bmp", Icons, (XtremeCommandBars.XTPImageState.xtpImageNormal));

			Icons = new int[] {32777, 2796, 2797, 2798, 2799, 2800, 2802, 32803, 32804, 32805, 2801, 2803, 2804, 2805};
			CommandBars.Icons.LoadBitmap(path + "GroupParagraph.bmp", Icons, (XtremeCommandBars.XTPImageState.xtpImageNormal));

			Icons = new int[] {4001, 4004, 4003, 7616};
			CommandBars.Icons.LoadBitmap(path + "GroupClipboard.bmp", Icons, (XtremeCommandBars.XTPImageState.xtpImageNormal));

			Icons = new int[] {2792, 2793, 2794, 7608, 7610, 7611, 7620, 7621, 7622, 2795, 7623, 2806};
			CommandBars.Icons.LoadBitmap(path + "GroupFont.bmp", Icons, (XtremeCommandBars.XTPImageState.xtpImageNormal));

			Icons = new int[] {57636, 4006, 7612, 7614};
			CommandBars.Icons.LoadBitmap(path + "GroupFind.bmp", Icons, (XtremeCommandBars.XTPImageState.xtpImageNormal));

			Icons = new int[] {2772, 2789, 2774, 2780, 2781, 2782, 2784, 2785, 2786, 2777, 2790, 2790, 2778, 2710, 2791, 2712, 2713, 2714, 2715};
			CommandBars.Icons.LoadBitmap(path + "InsertTab.bmp", Icons, (XtremeCommandBars.XTPImageState.xtpImageNormal));

			Icons = new int[] {4008, 4009, 4010, 4004, 4003, 4001, 4011, 4000};
			CommandBars.Icons.LoadBitmap(path + "SmallIcons.bmp", Icons, (XtremeCommandBars.XTPImageState.xtpImageNormal));
			CommandBars.Icons.LoadBitmap(path + "LargeIcons.bmp", new int[] {4001, 57636, 2772, 2789, 2774, 2775, 2776, 2777, 2778, 2780, 2781, 2782, 2783, 2784, 2785, 2786, 2787, 2788}, XtremeCommandBars.XTPImageState.xtpImageNormal);

			Icons = new int[] {32827, 32828, 32812, 32813, 32814, 32818, 32819, 32820, 32829, 32831};
			CommandBars.Icons.LoadBitmap(path + "LayoutTabLarge.bmp", Icons, (XtremeCommandBars.XTPImageState.xtpImageNormal));

			Icons = new int[] {32808, 32809, 32810, 32812, 32813, 32814, 32815, 32816, 32817, 32818, 32819, 32820, 32821, 32822, 32823, 32824, 32825, 32826};
			CommandBars.Icons.LoadBitmap(path + "LayoutTab.bmp", Icons, (XtremeCommandBars.XTPImageState.xtpImageNormal));

			// A single id overload binds the whole image to id 1200.
			CommandBars.Icons.LoadBitmap(path + "shiny-gear.png", 1200, XtremeCommandBars.XTPImageState.xtpImageNormal);

			CommandBars.Icons.LoadIcon(path + "GroupPopup.ico", 2004, (XtremeCommandBars.XTPImageState.xtpImageNormal));

			CommandBars.Icons.LoadBitmap(path + "GroupPageParagraph.png", new int[] {1256, 1257, 1258, 1259}, (XtremeCommandBars.XTPImageState.xtpImageNormal));

			XtremeCommandBars.ToolTipContext ToolTipContext = null;
			ToolTipContext = CommandBars.ToolTipContext;
			// Tooltips show a title and description with no icon, 2 pixel margins and wrap at 180
			// pixels wide.
			ToolTipContext.Style = XtremeCommandBars.XTPToolTipStyle.xtpToolTipOffice2007;
			ToolTipContext.ShowTitleAndDescription(true, (XtremeCommandBars.XTPToolTipIcon.xtpToolTipIconNone));
			ToolTipContext.SetMargin(2, 2, 2, 2);
			ToolTipContext.MaxTipWidth = 180;
		}

		/// <summary>
		/// Draws color gallery items; label rows fall back to default drawing because the method
		/// returns before Handled is set.
		/// </summary>
		private void GalleryColorItems_DrawItem(long hdc, XtremeCommandBars.CommandBarGallery Gallery, XtremeCommandBars.CommandBarGalleryItem Item, int x, int y, int cx, int cy, bool Enabled, bool Selected, bool Pressed, bool Checked, ref Object Handled)
		{
			// Override the gallery drawing for color items
			if (Item.Label)
				return;

			DrawColorItems(hdc, Item, x, y, cx, cy, Enabled, Selected, Pressed, Checked);

			// Set the Handled property to True to prevent default drawing
			Handled = true;
		}

		private void GalleryLargeColorItems_DrawItem(long hdc, XtremeCommandBars.CommandBarGallery Gallery, XtremeCommandBars.CommandBarGalleryItem Item, int x, int y, int cx, int cy, bool Enabled, bool Selected, bool Pressed, bool Checked, ref Object Handled)
		{
			// Override the gallery drawing for color items
			if (Item.Label)
				return;

			DrawColorItems(hdc, Item, x, y, cx, cy, Enabled, Selected, Pressed, Checked);

			// Set the Handled property to True to prevent default drawing
			Handled = true;
		}

		/// <summary>
		/// Paints a frame through the paint manager, then a border and a swatch using the ARGB
		/// value stored in Item.Tag; selected items get an orange border with a light inner ring,
		/// so the swatch shrinks by one more pixel per side, for example a 20 pixel cell gives a 12
		/// pixel swatch instead of 14.
		/// </summary>
		private void DrawColorItems(long hdc, XtremeCommandBars.CommandBarGalleryItem Item, int x, int y, int cx, int cy, bool Enabled, bool Selected, bool Pressed, bool Checked)
		{
			CommandBars.PaintManager.DrawRectangle(hdc, x, y, cx, cy, false, Pressed, Enabled, Checked, false, XtremeCommandBars.XTPBarType.xtpBarTypeNormal, XtremeCommandBars.XTPBarPosition.xtpBarNone);

			// The Graphics wraps the caller's device context and is disposed at the end, after all
			// brushes are used.
			Graphics g = Graphics.FromHdc(new IntPtr(hdc));
			if (Selected)
			{
				using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(242, 148, 54)))
				{
					Rectangle rc = new Rectangle(x + 2, y + 2, cx - 4, cy - 4);
					g.FillRectangle(brush, rc);
				}
				using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(255, 226, 148)))
				{
					Rectangle rc = new Rectangle(x + 3, y + 3, cx - 6, cy - 6);
					g.FillRectangle(brush, rc);
				}
			}
			else
				using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(197, 197, 197)))
				{
					Rectangle rc = new Rectangle(x + 2, y + 2, cx - 4, cy - 4);
					g.FillRectangle(brush, rc);
				}
			// Item.Tag must hold the int from Color.ToArgb, as the gallery builders store it, or
			// the cast fails.
			using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(((int) Item.Tag))))
			{
				Rectangle rc = Selected?new Rectangle(x + 4, y + 4, cx - 8, cy - 8) : new Rectangle(x + 3, y + 3, cx - 6, cy - 6);
				g.FillRectangle(brush, rc);
			}
			g.Dispose();
		}

		/// <summary>
		/// Builds gallery 2010 with a Theme Colors label, ten items with ids 6200 to 6209, a
		/// Standard Colors label and ten items with ids 6400 to 6409; each Tag holds the ARGB value
		/// that DrawColorItems paints.
		/// </summary>
		private XtremeCommandBars.CommandBarGalleryItems CreateColorsGallery()
		{
			XtremeCommandBars.CommandBarGalleryItems ItemsColor = default(XtremeCommandBars.CommandBarGalleryItems);

			ItemsColor = CommandBars.CreateGalleryItems(2010);
			XtremeCommandBars.CommandBarGalleryItem Item = ItemsColor.AddLabel("Theme Colors");

			// Items have empty captions because their look comes only from the swatch drawn from
			// Tag.
			Item = ItemsColor.AddItem(6200, "");
			Item.Tag = System.Drawing.Color.FromArgb(255, 255, 255).ToArgb();

			Item = ItemsColor.AddItem(6201, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 0, 0).ToArgb();

			Item = ItemsColor.AddItem(6202, "");
			Item.Tag = System.Drawing.Color.FromArgb(31, 73, 125).ToArgb();

			Item = ItemsColor.AddItem(6203, "");
			Item.Tag = System.Drawing.Color.FromArgb(238, 236, 225).ToArgb();

			Item = ItemsColor.AddItem(6204, "");
			Item.Tag = System.Drawing.Color.FromArgb(79, 129, 189).ToArgb();

			Item = ItemsColor.AddItem(6205, "");
			Item.Tag = System.Drawing.Color.FromArgb(192, 80, 77).ToArgb();

			Item = ItemsColor.AddItem(6206, "");
			Item.Tag = System.Drawing.Color.FromArgb(155, 187, 89).ToArgb();

			Item = ItemsColor.AddItem(6207, "");
			Item.Tag = System.Drawing.Color.FromArgb(128, 100, 162).ToArgb();

			Item = ItemsColor.AddItem(6208, "");
			Item.Tag = System.Drawing.Color.FromArgb(75, 172, 198).ToArgb();

			Item = ItemsColor.AddItem(6209, "");
			Item.Tag = System.Drawing.Color.FromArgb(247, 150, 70).ToArgb();

			Item = ItemsColor.AddLabel("Standard Colors");

			Item = ItemsColor.AddItem(6400, "");
			Item.Tag = System.Drawing.Color.FromArgb(192, 0, 0).ToArgb();

			Item = ItemsColor.AddItem(6401, "");
			Item.Tag = System.Drawing.Color.FromArgb(255, 0, 0).ToArgb();

			Item = ItemsColor.AddItem(6402, "");
			Item.Tag = System.Drawing.Color.FromArgb(255, 192, 0).ToArgb();

			Item = ItemsColor.AddItem(6403, "");
			Item.Tag = System.Drawing.Color.FromArgb(255, 255, 0).ToArgb();

			Item = ItemsColor.AddItem(6404, "");
			Item.Tag = System.Drawing.Color.FromArgb(146, 208, 80).ToArgb();

			Item = ItemsColor.AddItem(6405, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 176, 80).ToArgb();

			Item = ItemsColor.AddItem(6406, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 176, 240).ToArgb();

			Item = ItemsColor.AddItem(6407, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 112, 192).ToArgb();

			Item = ItemsColor.AddItem(6408, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 32, 96).ToArgb();

			Item = ItemsColor.AddItem(6409, "");
			Item.Tag = System.Drawing.Color.FromArgb(112, 48, 160).ToArgb();

			return (ItemsColor);
		}

		/// <summary>
		/// Builds gallery 2012 with ten unlabeled swatches whose Tag values are read by
		/// DrawColorItems.
		/// </summary>
		private XtremeCommandBars.CommandBarGalleryItems CreateLargeColorsGallery()
		{
			XtremeCommandBars.CommandBarGalleryItems ItemsColor = default(XtremeCommandBars.CommandBarGalleryItems);

			ItemsColor = CommandBars.CreateGalleryItems(2012);
			XtremeCommandBars.CommandBarGalleryItem Item = ItemsColor.AddItem(6423, "");
			Item.Tag = System.Drawing.Color.FromArgb(255, 255, 0).ToArgb();
			Item = ItemsColor.AddItem(6420, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 128, 0).ToArgb();
			Item = ItemsColor.AddItem(6421, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 255, 255).ToArgb();
			Item = ItemsColor.AddItem(6422, "");
			Item.Tag = System.Drawing.Color.FromArgb(255, 0, 255).ToArgb();
			Item = ItemsColor.AddItem(6424, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 0, 255).ToArgb();
			Item = ItemsColor.AddItem(6425, "");
			Item.Tag = System.Drawing.Color.FromArgb(255, 0, 0).ToArgb();
			Item = ItemsColor.AddItem(6426, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 0, 128).ToArgb();
			Item = ItemsColor.AddItem(6427, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 128, 128).ToArgb();
			Item = ItemsColor.AddItem(6428, "");
			Item.Tag = System.Drawing.Color.FromArgb(0, 128, 0).ToArgb();
			Item = ItemsColor.AddItem(6429, "");
			Item.Tag = System.Drawing.Color.FromArgb(128, 0, 128).ToArgb();
			return ItemsColor;
		}
		/// <summary>
		/// Builds gallery 2007 with six labeled groups covering ids 6000 to 6134, then binds one
		/// image from GalleryShapes.bmp to each id.
		/// </summary>
		private XtremeCommandBars.CommandBarGalleryItems CreateShapesGallery()
		{
			XtremeCommandBars.CommandBarGalleryItems ItemsShape = null;

			ItemsShape = CommandBars.CreateGalleryItems(2007);

			XtremeCommandBars.CommandBarGalleryItem tmpItem = null;
			tmpItem = ItemsShape.AddLabel("Lines");
				int id = 6000;
				// The loop test !(id > 6011) includes the end id, so this group adds 6000 through
				// 6011, twelve items.
				do
				{
					tmpItem = ItemsShape.AddItem(id, "");
					id = id + 1;
				}
				while (!(id > 6011));
				// The six groups hold 12, 32, 27, 28, 20 and 16 items, which add up to the 135 ids
				// covered by the icon array below.
				tmpItem = ItemsShape.AddLabel("Basic Shapes");
				id = 6012;
				do
				{
					tmpItem = ItemsShape.AddItem(id, "");
					id = id + 1;
				}
				while (!(id > 6043));

				tmpItem = ItemsShape.AddLabel("Block Arrows");
				id = 6044;
				do
				{
					tmpItem = ItemsShape.AddItem(id, "");
					id = id + 1;
				}
				while (!(id > 6070));

				tmpItem = ItemsShape.AddLabel("Flowchart");
				id = 6071;

				do
				{
					tmpItem = ItemsShape.AddItem(id, "");
					id = id + 1;
				}
				while (!(id > 6098));

				tmpItem = ItemsShape.AddLabel("Callouts");
				id = 6099;
				do
				{
					tmpItem = ItemsShape.AddItem(id, "");
					id = id + 1;
				}
				while (!(id > 6118));

				tmpItem = ItemsShape.AddLabel("Stars and Banners");
				id = 6119;
				do
				{
					tmpItem = ItemsShape.AddItem(id, "");
					id = id + 1;
				}
				while (!(id > 6134));


				int i = 0;
				// Holds ids 6000 to 6134 in order, so image i of the bitmap strip belongs to item
				// 6000 + i.
				int[] Icons = new int[135];
				for (i = 0; i < 135; i++)
				{
					Icons[i] = i + 6000;
				}

			string path = ResourcePath();
				ItemsShape.Icons.LoadBitmap(path + "GalleryShapes.bmp", Icons, XtremeCommandBars.XTPImageState.xtpImageNormal);



			return ItemsShape;
		}

		/// <summary>
		/// Saves the layout under the same keys that frmMain_Load reads.
		/// </summary>
		private void frmMain_Closed(object eventSender, System.EventArgs eventArgs)
		{
			CommandBars.SaveCommandBars("Talterex Software ActiveX Demos", System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, "Layout");
		}

		private void CommandBars_ResizeClient(object sender, AxXtremeCommandBars._DCommandBarsEvents_ResizeClientEvent e)
		{

				// Repaints the form so OnPaintBackground refills the workspace at the new client
				// size.
				this.Refresh();

		}

		/// <summary>
		/// Replaces the form's background painting with the bar's workspace fill over the bar's
		/// client rectangle.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
			int nLeft = 0;
			int nTop = 0;
			int nRight = 0;
			int nBottom = 0;

			// Get the current client rectangle of the CommandBars control.
			CommandBars.GetClientRect(out nLeft, out nTop, out nRight, out nBottom);

			IntPtr hdcPaint = default(IntPtr);
			// The HDC is held only for the FillWorkspace call and released right after, because
			// the Graphics cannot be used while its HDC is out.
			hdcPaint = pevent.Graphics.GetHdc();
			CommandBars.PaintManager.FillWorkspace(hdcPaint.ToInt64(), nLeft, nTop, nRight - nLeft, nBottom - nTop);
			pevent.Graphics.ReleaseHdc(hdcPaint);
		}

		/// <summary>
		/// COM and ActiveX controls need a single-threaded apartment, hence STAThread on the entry
		/// point.
		/// </summary>
		[STAThread()]static void Main()
		{
			Application.Run(new frmMain());
		}

		/// <summary>
		/// A right click builds a popup with clipboard, Font, Paragraph and Bullets commands whose
		/// ids route through CommandBars_Execute.
		/// </summary>
		private void txtClient_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{


			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				this.BringToFront();
				// A new popup bar is added through CommandBars.Add on every right click.
				XtremeCommandBars.CommandBar popup = CommandBars.Add("Popup", (XtremeCommandBars.XTPBarPosition.xtpBarPopup));
				popup.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4004, "Cu&t", -1, false);
				popup.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4003, "&Copy", -1, false);
				popup.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 4001, "&Paste", -1, false);

				XtremeCommandBars.CommandBarControl btnControl = popup.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32832, "&Font...", -1, false);
				// BeginGroup starts a new group before Font and before Paragraph in the popup.
				btnControl.BeginGroup = true;
				btnControl = popup.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32833, "&Paragraph...", -1, false);
				btnControl.BeginGroup = true;
				popup.Controls.Add(XtremeCommandBars.XTPControlType.xtpControlButton, 32777, "Bullets", -1, false);
				// The right-button flag lets the popup respond to the right mouse button.
				popup.ShowPopup((XtremeCommandBars.XTPTrackPopupFlags.xtpFlagRightButton), null, null);
			}
		}

		// AddBitmap copies the preview, so its GDI bitmap handle is released after it.
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);

		/// <summary>
		/// Returns a 14 point font for the family, or null when no style works; the caller owns it
		/// and must dispose it.
		/// </summary>
		private Font GetFont(string FontName)
		{
			FontStyle theStyle = FontStyle.Regular;
			Font MyDrawFont = null;
			try
			{
				// The Font constructor throws when the family has no Regular style. The Bold and
				// then Italic attempts catch such fonts, and null means the font could not be built
				// in any of the three styles.
				MyDrawFont = new System.Drawing.Font(FontName, 14, theStyle);
			}
			catch
			{
				theStyle = FontStyle.Bold;
				try
				{
					MyDrawFont = new System.Drawing.Font(FontName, 14, theStyle);
				}
				catch
				{
					theStyle = FontStyle.Italic;
					try
					{
						MyDrawFont = new System.Drawing.Font(FontName, 14, theStyle);
					}
					catch (System.Exception)
					{
						return null;
					}
				}
			}
			return MyDrawFont;
		}

		/// <summary>
		/// Renders the font's name in that font as a preview image and adds it to the gallery;
		/// fonts GetFont cannot build are skipped without an item.
		/// </summary>
		private void AddGalleryFont(XtremeCommandBars.CommandBarGalleryItems ItemsFont, string FontName)
		{
			Color BackgroundColor = System.Drawing.Color.FromArgb(250, 250, 250);
			Font MyDrawFont = this.GetFont(FontName);

			if (MyDrawFont == null)
				return;


			// The preview is sized to one gallery item and filled with a near-white background
			// that becomes the transparent color later.
			using (Bitmap bmp = new Bitmap(ItemsFont.ItemWidth, ItemsFont.ItemHeight))
			using (Graphics gfs = Graphics.FromImage(bmp))
			using (SolidBrush BackgroundBrush = new SolidBrush(BackgroundColor))
			using (StringFormat StrformatOneLine = new StringFormat())
			{
				StrformatOneLine.FormatFlags = StringFormatFlags.LineLimit;
				// With LineLimit and a width of the item width, the measured size covers only
				// whole lines that fit that width.
				SizeF LogFontSize = gfs.MeasureString(FontName, MyDrawFont, bmp.Width, StrformatOneLine);

				gfs.FillRectangle(BackgroundBrush, 0, 0, bmp.Width, bmp.Height);

				// Text is drawn into its own bitmap sized to the measured string so it can be
				// centered or cropped into the preview.
				using (Bitmap bmpGDI = new Bitmap((int) LogFontSize.Width, (int) LogFontSize.Height))
				using (Graphics gdi = Graphics.FromImage(bmpGDI))
				{
					gdi.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
					gdi.FillRectangle(BackgroundBrush, 0, 0, bmpGDI.Width, bmpGDI.Height);
					gdi.DrawString(FontName, MyDrawFont, System.Drawing.Brushes.Black, 0, 0, StrformatOneLine);

					Rectangle rect, rect2;
					rect = new Rectangle(0, 0, bmpGDI.Width, bmpGDI.Height);
					rect2 = new Rectangle(0, 0, bmp.Width, bmp.Height);
					// Shorter text is placed lower by half the difference: item height 40 and text
					// height 25 give y 7.
					if (rect.Height < rect2.Height)
						rect2.Y = (rect2.Height - rect.Height) / 2;
					// Taller text is cropped from its middle: text height 50 in a 40 pixel item
					// takes rows 5 to 44.
					if (rect.Height > rect2.Height)
					{
						rect.Y = (rect.Height - rect2.Height) / 2;
						rect.Height = rect2.Height;
					}

					using (Bitmap bmpText = bmpGDI.Clone(rect, bmpGDI.PixelFormat))
						gfs.DrawImageUnscaled(bmpText, rect2);
					gfs.Flush();


					// Pixels in the background color turn transparent so only the drawn text shows
					// on the gallery.
					bmp.MakeTransparent(BackgroundColor);
					IntPtr hBitmap = bmp.GetHbitmap();
					// The image is added under id ItemsFont.Count before AddItem raises the count,
					// so the image id and the new item's id are the same number.
					imFonts.Icons.AddBitmap(hBitmap.ToInt64(), ItemsFont.Count, XtremeCommandBars.XTPImageState.xtpImageNormal, true);
					DeleteObject(hBitmap);

					ItemsFont.AddItem(ItemsFont.Count, FontName);
				}
			}
			MyDrawFont.Dispose();
		}

		/// <summary>
		/// Draws font gallery items; label rows keep default drawing because the method returns
		/// before Handled is set.
		/// </summary>
		private void ItemsFont_DrawItem(long hdc, XtremeCommandBars.CommandBarGallery Gallery, XtremeCommandBars.CommandBarGalleryItem Item, int x, int y, int cx, int cy, bool Enabled, bool Selected, bool Pressed, bool Checked, ref object Handled)
		{
			// Override the gallery drawing for font items
			if (Item.Label)
				return;

			DrawFontItems(CommandBars, hdc, Item, x, y, cx, cy, Enabled, Selected, Pressed, Checked);

			// Set the Handled property to True to prevent default drawing
			Handled = true;
		}

		/// <summary>
		/// Builds a 14 point font from the item's caption, trying Regular, then Italic, then Bold,
		/// then paints frame, background and the font name centered vertically.
		/// </summary>
		private void DrawFontItems(AxXtremeCommandBars.AxCommandBars CommandBars, long hdc, XtremeCommandBars.CommandBarGalleryItem Item, int x, int y, int cx, int cy, bool Enabled, bool Selected, bool Pressed, bool Checked)
		{
			Graphics g = Graphics.FromHdc(new IntPtr(hdc));
			Font f;

			try
			{
				f = new Font(Item.Caption, 14.0f, GraphicsUnit.Point);
			}
			catch
			{
				try
				{
					f = new Font(Item.Caption, 14.0f, FontStyle.Italic, GraphicsUnit.Point);
				}
				catch
				{
					f = new Font(Item.Caption, 14.0f, FontStyle.Bold, GraphicsUnit.Point);
				}
			}

			SizeF s = g.MeasureString(Item.Caption, f);

			// When the text is taller than the item, the item's height is raised and the local cy
			// follows so this pass draws at the new height.
			if ((int) s.Height > Item.ItemHeight)
			{
				Item.ItemHeight = (int) s.Height;
				cy = Item.ItemHeight;
			}

			CommandBars.PaintManager.DrawRectangle(hdc, x, y, cx, cy, false, Pressed, Enabled, Checked, false, XtremeCommandBars.XTPBarType.xtpBarTypeNormal, XtremeCommandBars.XTPBarPosition.xtpBarNone);

			if (Selected)
			{
				using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(242, 148, 54)))
				{
					Rectangle rc = new Rectangle(x + 2, y + 2, cx - 4, cy - 4);
					g.FillRectangle(brush, rc);
				}
				using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(255, 226, 148)))
				{
					Rectangle rc = new Rectangle(x + 3, y + 3, cx - 6, cy - 6);
					g.FillRectangle(brush, rc);
				}
			}
			else
				using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(250, 250, 250)))
				{
					Rectangle rc = new Rectangle(x + 2, y + 2, cx - 4, cy - 4);
					g.FillRectangle(brush, rc);
				}
			using (SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0)))
			using (StringFormat sf = new StringFormat(0))
			{
				Rectangle rc = new Rectangle(x + 4, y + 4, cx - 8, cy - 8);
				// Centers the text inside the inset rectangle; for cy 40 the rectangle is 32 high,
				// and text 22 high moves down 5 pixels.
				rc.Y = rc.Y + (rc.Height - (int)s.Height) / 2;
				// f.Name is the family name of the font that was built, which is what the item
				// shows.
				g.DrawString(f.Name, f, brush, rc, sf);
			}

			f.Dispose();
			g.Dispose();
		}
	}
}
