// A stand-in for the ActiveX command-bars control, which cannot be had here: colours, icons, tooltips, keys.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AxXtremeCommandBars;

namespace XtremeCommandBars
{
	public enum XTPVisualTheme { xtpThemeOffice2003, xtpThemeResource }
	public enum XTPToolTipStyle { xtpToolTipLuna, xtpToolTipOffice2007 }
	public enum XTPToolTipIcon { xtpToolTipIconNone }
	public enum XTPImageState { xtpImageNormal }
	public enum XTPKeyboardCuesShow { xtpKeyboardCuesShowWindowsDefault }

	public class CommandBarsGlobalSettings
	{
		private static string images = "";

		// Shared by every instance: the style file whose name picks the colour style.
		public string Office2007Images { get => images; set => images = value; }
	}

	public class CommandBarsGlobalSettingsClass : CommandBarsGlobalSettings
	{
	}

	public class PaintManager
	{
		// Ribbon, workspace and status bar colours of each style; Office 2003 stands last.
		private static readonly string[] Styles = {"Blue", "Black", "Aqua", "Silver", "White", "Scenic", "Office2003"};
		private static readonly int[] Palette = {
			0xBFDBFF, 0x8DB2E3, 0x567DB1,
			0xA9A9A9, 0x474747, 0x6E6E6E,
			0xBFE4E6, 0x7FBFC7, 0x5AA5AF,
			0xE0E4EE, 0xC0C4CE, 0xA8ACB6,
			0xFFFFFF, 0xF0F0F0, 0xDCDCDC,
			0xDDE7F3, 0xA8C8A0, 0x7F9DB9,
			0x9EBEF5, 0x6F8FC9, 0x5F7FBF};
		internal AxCommandBars Bars;
		internal Color Ribbon, Workspace, Status;

		public bool AutoResizeIcons { get; set; }

		// Office 2003, or the style that the global style file names.
		public void RefreshMetrics()
		{
			string style = Bars.VisualTheme == XTPVisualTheme.xtpThemeOffice2003 ? "Office2003" : Path.GetFileName(new CommandBarsGlobalSettingsClass().Office2007Images.Replace('\\', '/'));
			int i = Math.Max(0, Array.FindLastIndex(Styles, s => style.Contains(s)));
			Ribbon = Color.FromArgb(255, Color.FromArgb(Palette[3 * i]));
			Workspace = Color.FromArgb(255, Color.FromArgb(Palette[3 * i + 1]));
			Status = Color.FromArgb(255, Color.FromArgb(Palette[3 * i + 2]));
		}

		public void FillWorkspace(long hdc, int x, int y, int cx, int cy)
		{
			using (Graphics g = Graphics.FromHdc(new IntPtr(hdc)))
			using (SolidBrush brush = new SolidBrush(Workspace))
				g.FillRectangle(brush, x, y, cx, cy);
		}

		public void DrawRectangle(long hdc, int x, int y, int cx, int cy, bool selected, bool pressed, bool enabled, bool isChecked, bool popuped, XTPBarType barType, XTPBarPosition barPosition)
		{
			using (Graphics g = Graphics.FromHdc(new IntPtr(hdc)))
				Draw(g, new Rectangle(x, y, cx, cy), selected, pressed || popuped, enabled, isChecked);
		}

		// A button face in the theme's colours for its state.
		internal void Draw(Graphics g, Rectangle r, bool selected, bool pressed, bool enabled, bool isChecked)
		{
			Color face = !enabled ? Ribbon : pressed ? Color.FromArgb(251, 140, 60) : isChecked ? Color.FromArgb(255, 189, 105) : selected ? Color.FromArgb(255, 226, 148) : Ribbon;
			using (SolidBrush brush = new SolidBrush(face))
				g.FillRectangle(brush, r);
			if (face != Ribbon)
				using (Pen pen = new Pen(Status))
					g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
		}
	}

	// Icons by id, shared by the command bars, image managers and galleries.
	public class ImageManagerIcons
	{
		internal readonly Dictionary<int, Image> Images = new Dictionary<int, Image>();

		internal Image Get(int id) => Images.TryGetValue(id, out Image image) ? image : null;

		// Square cells, one per id in order; a single id takes the whole image.
		public void LoadBitmap(string file, int[] ids, XTPImageState state)
		{
			using (Bitmap strip = new Bitmap(file.Replace('\\', '/')))
				for (int i = 0; i < ids.Length; i++)
					Images[ids[i]] = strip.Clone(ids.Length == 1 ? new Rectangle(Point.Empty, strip.Size) : new Rectangle(i * strip.Height, 0, strip.Height, strip.Height), strip.PixelFormat);
		}

		public void LoadBitmap(string file, int id, XTPImageState state) => LoadBitmap(file, new int[] {id}, state);

		public void LoadIcon(string file, int id, XTPImageState state)
		{
			using (Icon icon = new Icon(file.Replace('\\', '/')))
				Images[id] = icon.ToBitmap();
		}

		public void AddBitmap(long hbitmap, int id, XTPImageState state, bool alpha) => Images[id] = Image.FromHbitmap(new IntPtr(hbitmap));
	}

	public class ToolTipContext
	{
		internal bool ShowTitle;
		internal Padding Margin;

		public XTPToolTipStyle Style { get; set; }
		public int MaxTipWidth { get; set; }

		public void ShowTitleAndDescription(bool showTitle, XTPToolTipIcon icon) => ShowTitle = showTitle;

		public void SetMargin(int left, int top, int right, int bottom) => Margin = new Padding(left, top, right, bottom);
	}

	// Ctrl key bindings: fVirt 8 is Ctrl, key a virtual-key code.
	public class KeyBindings
	{
		internal readonly Dictionary<Keys, int> Map = new Dictionary<Keys, int>();

		public void Add(int fVirt, int key, int cmd) => Map[(Keys) key | ((fVirt & 8) != 0 ? Keys.Control : Keys.None)] = cmd;
	}

	public class CommandBarsOptions
	{
		public XTPKeyboardCuesShow KeyboardCuesShow { get; set; }
		public bool UseSharedImageList { get; set; }
	}

	public class CustomizeOptions
	{
		public bool ShowRibbonQuickAccessPage { get; set; }
	}
}
