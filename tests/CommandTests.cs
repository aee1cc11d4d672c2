/*
 * xUnit tests that start the main form through App, look up command-bar controls by type and id,
 * and check what each command does to the form. They click gallery cells, paint swatches into
 * bitmaps, set colours on the colour pickers and run the customize dialog. Two tests go further:
 * one keeps the quick-access layout in the registry across two App instances, and one sends a real
 * Ctrl+N key press. Because App pumps messages and closes modal forms from a timer, every test
 * waits through App.Pump or App.Modal before it asserts.
 */
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using XtremeCommandBars;
using Xunit;

namespace RibbonSample.Tests
{
	public class CommandTests
	{
		/// <summary>
		/// The gallery's ToolStripControlHost wraps the panel that draws and hit-tests the items;
		/// the tests drive and capture that panel directly.
		/// </summary>
		private static Control View(App app, int id)
		{
			return ((ToolStripControlHost) app.Find(XTPControlType.xtpControlGallery, id).Item).Control;
		}

		/// <summary>
		/// Scans every pixel and compares ARGB values, so alpha must match too. It returns true at
		/// the first match.
		/// </summary>
		private static bool Shows(Bitmap bitmap, Color color)
		{
			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
						return true;
			return false;
		}

		[Fact]
		public void StylesGalleryChecksTheStylePickedLast()
		{
			using (App app = new App())
			{
				Control view = View(app, 2006);
				// OnMouseClick is protected, so it is called by reflection. The point lies 5
				// pixels into the cell that starts at x 72 in the first row, and the click stores
				// that item in CheckedItem. CheckedItem holds an item id, not a position.
				typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] {new MouseEventArgs(MouseButtons.Left, 1, 72 + 5, 5, 0)});
				App.Pump();
				Assert.Equal(2, ((CommandBarGallery) app.Find(XTPControlType.xtpControlGallery, 2006)).CheckedItem);
			}
		}

		[Fact]
		public void ColourGalleriesPaintTheirSwatches()
		{
			using (App app = new App())
			{
				Control view = View(app, 2010);
				using (Bitmap shot = new Bitmap(view.Width, view.Height))
				{
					view.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
					// The captured bitmap must contain both of these exact colours somewhere.
					Assert.True(Shows(shot, Color.FromArgb(31, 73, 125)));
					Assert.True(Shows(shot, Color.FromArgb(192, 80, 77)));
				}
			}
		}

		[Fact]
		public void FontPreviewsShowEachFontName()
		{
			using (App app = new App())
			{
				CommandBarGalleryItems previews = ((CommandBarGallery) app.Find(XTPControlType.xtpControlGallery, 32810)).Items;
				Assert.True(previews.Count > 0);
				// The gallery needs exactly one preview image in the imFonts manager per item.
				// Images[0] requires an icon under id 0, or the lookup throws.
				Assert.Equal(previews.Count, app.Field<AxXtremeCommandBars.AxImageManager>("imFonts").Icons.Images.Count);
				Assert.True(Shows((Bitmap) previews.Icons.Images[0], Color.Black));
			}
		}

		[Fact]
		public void FontColourAppliesThePickAndShowsTheSelectionsColour()
		{
			using (App app = new App())
			{
				app.Type("Hello");
				CommandBarControlColorSelector selector = (CommandBarControlColorSelector) app.Find(XTPControlType.xtpControlColorSelector, 3806);
				CommandBarPopupColor popup = (CommandBarPopupColor) app.Find(XTPControlType.xtpControlPopupColor, 2806);
				// Setting Color and calling Execute skips ColorGrid.OnMouseClick, which is what
				// copies the pick to the popup. So the popup.Color assertion depends on the form's
				// execute handler updating the popup.
				selector.Color = (uint) ColorTranslator.ToOle(Color.Red);
				selector.Execute();
				App.Pump();
				Assert.Equal(Color.Red.ToArgb(), app.Editor.SelectionColor.ToArgb());
				Assert.Equal((uint) ColorTranslator.ToOle(Color.Red), popup.Color);
				popup.Color = (uint) ColorTranslator.ToOle(Color.Blue);
				popup.Execute();
				Assert.Equal(Color.Blue.ToArgb(), app.Editor.SelectionColor.ToArgb());
			}
		}

		[Fact]
		public void CustomizeFillsTheCommandsOnceByCategory()
		{
			using (App app = new App())
			{
				// The first Modal call returns the dialog's caption. The second click runs the
				// command again, and the count of 15 checks that the designer list was not filled
				// twice.
				Assert.Equal("Customize", App.Modal(() => app.Click(9607)));
				App.Modal(() => app.Click(9607));
				CommandBarControl[] commands = app.Bars.DesignerControls.List.ToArray();
				Assert.Equal(15, commands.Length);
				Assert.Equal("Edit", commands.Single(c => c.Id == 4004).Category);
				Assert.Equal("Format", commands.Single(c => c.Id == 7608).Category);
				Assert.Equal("File", commands.Single(c => c.Id == 57606).Category);
			}
		}

		[Fact]
		public void QuickAccessCommandsSurviveARestart()
		{
			using (App app = new App())
			{
				app.Bars.QuickAccess.Add(XTPControlType.xtpControlButton, 4008, "&New", false, "");
				app.Click(57665);
			}
			try
			{
				// App(true) keeps the registry key, so this instance loads the layout the first
				// one left. The finally block deletes the key so later tests start clean even when
				// an assertion fails.
				using (App app = new App(true))
				{
					CommandBarControl command = app.Bars.QuickAccess.List.Single();
					Assert.Equal("&New clicked", App.Modal(command.Execute));
				}
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(App.Layout, false);
			}
		}

		[Fact]
		public void ContextMenuHoldsTheEditCommandsAndDisablesCutWithoutASelection()
		{
			using (App app = new App())
			{
				// The handler is private and is called by reflection with a right-button event at
				// 10,10.
				typeof(frmMain).GetMethod("txtClient_MouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Form, new object[] {app.Editor, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0)});
				App.Pump();
				CommandBar popup = app.Bars.Popups["Popup"];
				Assert.Equal(new[] {4004, 4003, 4001, 32832, 32833, 32777}, popup.Controls.List.Select(c => c.Id));
				// List[0] is 4004, which the test expects to be disabled when the editor has no
				// selection.
				Assert.False(popup.Controls.List[0].Enabled);
				((ContextMenuStrip) popup.Controls.Strip).Close();
			}
		}

		[Fact]
		public void CtrlNRunsNew()
		{
			using (App app = new App())
			{
				app.Form.Activate();
				app.Editor.Focus();
				App.Pump();
				Assert.Equal("New clicked", App.Modal(() =>
				{
					// xdotool sends a real Ctrl+N through the X server to the focused window, so
					// the form must be active and the editor focused first. The 1000 ms pump keeps
					// the message loop running inside Modal long enough for the message box to
					// open and be closed.
					Process.Start("xdotool", "key ctrl+n").WaitForExit();
					App.Pump(1000);
				}));
				Assert.Equal("", app.Editor.Text);
			}
		}
	}
}
