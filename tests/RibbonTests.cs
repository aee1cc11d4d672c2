/*
 * Tests the ribbon through the App harness: layout at startup, character and paragraph formatting,
 * enabled state that follows the selection, plain commands that report their caption, and context
 * tabs. Tests call Type to get selected text and Click to run a command, returning the control it
 * clicked. After direct edits they call App.Pump so that layout and update handlers run before any
 * assertion. Modal captures the text of a dialog raised during an action.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using XtremeCommandBars;
using Xunit;

namespace RibbonSample.Tests
{
	public class RibbonTests
	{
		[Fact]
		public void StartShowsTheRibbonAndInsetsTheEditorInTheClientArea()
		{
			using (App app = new App())
			{
				Assert.IsType<RibbonBar>(app.Bars.ActiveMenuBar);
				Assert.Equal(Path.GetDirectoryName(typeof(frmMain).Assembly.Location), app.Form.Text);
				// A fixed size, then Pump, lets layout finish before the client rectangle is read.
				app.Form.Size = new Size(800, 600);
				App.Pump();
				int left, top, right, bottom;
				app.Bars.GetClientRect(out left, out top, out right, out bottom);
				Assert.True(top > 0 && bottom < app.Form.ClientSize.Height);
				// The editor is inset 30 pixels on every side; with left 0, top 150, right 800 and
				// bottom 570 it must be at (30, 180) and be 740 by 360.
				Assert.Equal(new Rectangle(left + 30, top + 30, right - left - 60, bottom - top - 60), app.Editor.Bounds);
			}
		}

		[Fact]
		public void CharacterFormatFlipsAndShowsChecked()
		{
			using (App app = new App())
			{
				app.Type("Hello");
				foreach (int id in new[] {7608, 7610, 7611})
				{
					// This maps each command id in the loop to the font style flag it should
					// toggle.
					FontStyle style = id == 7608 ? FontStyle.Bold : id == 7610 ? FontStyle.Italic : FontStyle.Underline;
					CommandBarControl control = app.Click(id);
					// Masking with the flag ignores any other styles the selection carries.
					Assert.Equal(style, app.Editor.SelectionFont.Style & style);
					Assert.True(control.Checked);
					// A second click must clear the flag, which also leaves the text regular
					// before the next id runs.
					app.Click(id);
					Assert.Equal(FontStyle.Regular, app.Editor.SelectionFont.Style & style);
					Assert.False(control.Checked);
				}
			}
		}

		[Fact]
		public void AlignmentAppliesAndOnlyTheMatchingOneIsChecked()
		{
			using (App app = new App())
			{
				app.Type("Hello");
				app.Click(32804);
				Assert.Equal(HorizontalAlignment.Center, app.Editor.SelectionAlignment);
				Assert.True(app.Find(XTPControlType.xtpControlButton, 32804).Checked);
				Assert.False(app.Find(XTPControlType.xtpControlButton, 32803).Checked);
			}
		}

		[Fact]
		public void CutAndCopyAreEnabledOnlyWithASelection()
		{
			using (App app = new App())
			{
				app.Type("Hello");
				Assert.True(app.Find(XTPControlType.xtpControlButton, 4004).Enabled);
				// Collapsing the selection and pumping lets the update handlers disable the
				// command before Enabled is read.
				app.Editor.Select(0, 0);
				App.Pump();
				Assert.False(app.Find(XTPControlType.xtpControlButton, 4004).Enabled);
				Assert.False(app.Find(XTPControlType.xtpControlButton, 4003).Enabled);
			}
		}

		[Fact]
		public void OtherCommandsTellTheirCaptionAndIndentsDoNothing()
		{
			using (App app = new App())
			{
				// Modal returns the dialog text, or null when the action shows none.
				Assert.Equal("Paste clicked", App.Modal(() => app.Click(4001)));
				Assert.Null(App.Modal(() => app.Click(1256)));
				// The control type is passed so the lookup finds a check box rather than a button.
				CommandBarControl ruler = app.Click(2807, XTPControlType.xtpControlCheckBox);
				Assert.True(ruler.Checked);
			}
		}

		[Fact]
		public void ContextTabsFollowTheTableAndChartCommands()
		{
			using (App app = new App())
			{
				RibbonBar ribbon = (RibbonBar) app.Bars.ActiveMenuBar;
				Assert.False(ribbon.FindTab(5008).Visible);
				// Clicking 2775 must show tabs 5008 and 5009 but not 5010; clicking 2779 hides
				// 5008 again.
				app.Click(2775, XTPControlType.xtpControlSplitButtonPopup);
				Assert.True(ribbon.FindTab(5008).Visible && ribbon.FindTab(5009).Visible);
				Assert.False(ribbon.FindTab(5010).Visible);
				app.Click(2778);
				Assert.True(ribbon.FindTab(5012).Visible);
				app.Click(2779);
				Assert.False(ribbon.FindTab(5008).Visible);
			}
		}
	}
}
