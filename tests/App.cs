using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxXtremeCommandBars;
using Microsoft.Win32;
using XtremeCommandBars;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RibbonSample.Tests
{
	/// <summary>Starts frmMain as Main does, and drives it through its command bars.</summary>
	internal sealed class App : IDisposable
	{
		public const string Layout = @"Software\Talterex Software ActiveX Demos\RibbonSample";
		public readonly frmMain Form;

		/// <summary>Starts with no saved layout unless asked to keep it.</summary>
		public App(bool keepLayout = false)
		{
			if (!keepLayout)
				Registry.CurrentUser.DeleteSubKeyTree(Layout, false);
			Form = new frmMain();
			Form.Show();
			Pump();
		}

		public AxCommandBars Bars { get { return Form.CommandBars; } }
		public RichTextBox Editor { get { return Field<RichTextBox>("txtClient"); } }

		public T Field<T>(string name)
		{
			return (T) typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public CommandBarControl Find(XTPControlType type, int id)
		{
			return Bars.FindControl(type, id, false, true);
		}

		/// <summary>Runs Execute as a click does, then lets the idle UpdateEvent run.</summary>
		public CommandBarControl Click(int id, XTPControlType type = XTPControlType.xtpControlButton)
		{
			CommandBarControl control = Find(type, id);
			control.Execute();
			Pump();
			return control;
		}

		/// <summary>Opens the popup that holds the control, so that UpdateEvent runs for it, and reads its check mark.</summary>
		public bool CheckedInMenu(int id)
		{
			ToolStripDropDownItem menu = (ToolStripDropDownItem) Find(XTPControlType.xtpControlButton, id).Parent.Item;
			menu.ShowDropDown();
			Pump(100);
			menu.HideDropDown();
			return Find(XTPControlType.xtpControlButton, id).Checked;
		}

		public void Type(string text)
		{
			Editor.Text = text;
			Editor.SelectAll();
			Pump();
		}

		public static void Pump(int milliseconds = 300)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < milliseconds)
				Application.DoEvents();
		}

		/// <summary>Runs the action and closes each modal form it opens; returns the last one's message or caption.</summary>
		public static string Modal(Action action)
		{
			string text = null;
			using (Timer timer = new Timer())
			{
				timer.Interval = 200;
				timer.Tick += delegate
				{
					foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
					{
						FieldInfo message = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						text = message != null ? (string) message.GetValue(open) : open.Text;
						open.Close();
					}
				};
				timer.Start();
				action();
			}
			return text;
		}

		public void Dispose()
		{
			Form.Dispose();
		}
	}
}
