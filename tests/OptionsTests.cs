/*
 * Tests that each options command, clicked through the App harness, changes the command bars, the
 * ribbon controls or the painted form, and that the second command of a pair undoes the first.
 * Each test builds its own App inside a using block, so no state is shared between tests.
 * Workspace renders the whole form into a bitmap and reads one pixel. Tests record a starting
 * colour or height first and compare against it after switching back.
 */
using System.Drawing;
using System.Windows.Forms;
using XtremeCommandBars;
using Xunit;

namespace RibbonSample.Tests
{
	public class OptionsTests
	{
		/// <summary>The workspace colour that OnPaintBackground fills beside the editor.</summary>
		private static Color Workspace(App app)
		{
			// The bitmap matches the client size and is disposed once the single pixel has been
			// read.
			using (Bitmap shot = new Bitmap(app.Form.ClientSize.Width, app.Form.ClientSize.Height))
			{
				app.Form.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
				// The point is five pixels in from the left and five below the editor's top, so it
				// lands beside the editor rather than inside it.
				return shot.GetPixel(5, app.Editor.Top + 5);
			}
		}

		[Fact]
		public void ThemeChangesThePaletteAndTooltipsAndShowsChecked()
		{
			using (App app = new App())
			{
				// The starting colour is kept so the test can show that 32835 restores it exactly.
				Color resource = Workspace(app);
				app.Click(32834);
				Assert.Equal(XTPVisualTheme.xtpThemeOffice2003, app.Bars.VisualTheme);
				Assert.Equal(XTPToolTipStyle.xtpToolTipLuna, app.Bars.ToolTipContext.Style);
				Assert.True(app.CheckedInMenu(32834));
				Assert.False(app.CheckedInMenu(32835));
				Assert.NotEqual(resource, Workspace(app));
				app.Click(32835);
				Assert.Equal(resource, Workspace(app));
			}
		}

		[Fact]
		public void ColourStyleRecoloursAndPicksTheFileButtonStyle()
		{
			using (App app = new App())
			{
				Color blue = Workspace(app);
				try
				{
					app.Click(3001);
					// The expected colour has equal red, green and blue, 0x47 each; 3007 gives
					// 0xF0 each.
					Assert.Equal(Color.FromArgb(0x47, 0x47, 0x47), Workspace(app));
					Assert.Equal(ToolStripItemDisplayStyle.Image, app.Form.ControlFile.Item.DisplayStyle);
					app.Click(3007);
					Assert.Equal(Color.FromArgb(0xF0, 0xF0, 0xF0), Workspace(app));
					Assert.Equal(ToolStripItemDisplayStyle.Text, app.Form.ControlFile.Item.DisplayStyle);
				}
				finally
				{
					app.Click(3000);
				}
				Assert.Equal(blue, Workspace(app));
			}
		}

		[Fact]
		public void RightToLeftMirrorsTheRibbonAndStatusBar()
		{
			using (App app = new App())
			{
				app.Click(3003);
				Assert.True(app.CheckedInMenu(3003));
				Assert.Equal(ToolStripItemAlignment.Right, app.Form.ControlFile.Item.Alignment);
				// The first status item's Tag reads 59139 while right-to-left is on and 0 once the
				// second click turns it off.
				Assert.Equal(59139, app.Bars.StatusBar.Strip.Items[0].Tag);
				app.Click(3003);
				Assert.Equal(ToolStripItemAlignment.Left, app.Form.ControlFile.Item.Alignment);
				Assert.Equal(0, app.Bars.StatusBar.Strip.Items[0].Tag);
			}
		}

		[Fact]
		public void FontSizeSetsTheRibbonFontAndShowsChecked()
		{
			using (App app = new App())
			{
				// This baseline lets the test require a taller bar at 16 and the exact same height
				// after 32883.
				int height = app.Bars.Height;
				app.Click(32886);
				Assert.Equal(16, ((RibbonBar) app.Bars.ActiveMenuBar).FontHeight);
				Assert.True(app.CheckedInMenu(32886));
				Assert.False(app.CheckedInMenu(32883));
				Assert.True(app.Bars.Height > height);
				app.Click(32883);
				Assert.Equal(height, app.Bars.Height);
			}
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			using (App app = new App())
			{
				app.Click(57665);
				// Only visibility is checked here; the using block still disposes the App
				// afterwards.
				Assert.False(app.Form.Visible);
			}
		}
	}
}
