/*
 * Checks how the main window and the log page follow CommandStation.Instance. A power report
 * changes the window's power panel and label. A logged line reaches the log list and its file,
 * except while frozen. Logging from another thread still works after a log window is disposed and
 * the main window reference is cleared.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SolriRo.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowIsTheHubsWindowAndShowsThePower()
		{
			Module_Main main = TestSetup.Main();
			Assert.Same(main, CommandStation.Instance.SolriRo);

			// OFF comes first so that ON is a change from the previous state and is not dropped as
			// a repeat.
			CommandStation.Instance.Receive("[CS0] P:OFF");
			CommandStation.Instance.Receive("[CS0] P:ON");
			Assert.True(TestSetup.Field<OnOffPanel>(main, "Power_Panel").On);
			Assert.Equal("Power ON", TestSetup.Field<Label>(main, "Power_Label").Text);
		}

		[Fact]
		public void LoggedLineReachesTheLogWindowAndItsFile()
		{
			string file = Path.GetTempFileName();
			Logging_Props log = TestSetup.Page<Logging_Props>("Logging_Label");
			log.Show();
			TestSetup.Field<TextBox>(log, "FileName").Text = file;
			TestSetup.Field<CheckBox>(log, "LogToFile").Checked = true;
			// closing the kept window hides it; it goes on logging to its file
			log.Close();
			Assert.False(log.Visible);

			// With no station connected the write reports false, yet the command is logged as
			// "[DEM] Q:P".
			Assert.False(CommandStation.Instance.WriteCOMPort("Q:P", "[DEM]"));
			// While Freeze is checked a logged line stays out of the list.
			TestSetup.Field<ToolStripMenuItem>(log, "Freeze").Checked = true;
			CommandStation.Instance.Log("frozen line");
			TestSetup.Field<CheckBox>(log, "LogToFile").Checked = false;
			TestSetup.Field<ToolStripMenuItem>(log, "Freeze").Checked = false;

			ListBox list = TestSetup.Field<ListBox>(log, "logListBox");
			Assert.Contains("[DEM] Q:P", list.Items.Cast<string>());
			Assert.DoesNotContain("frozen line", list.Items.Cast<string>());
			Assert.Contains("[DEM] Q:P", File.ReadAllLines(file));
		}

		[Fact]
		public void LogWindowClosedForGoodTakesNoMoreLines()
		{
			Module_Main main = TestSetup.Main();
			// A window made here, not kept by the main window, is disposed on Close.
			Logging_Props log = new Logging_Props();
			log.Show();
			log.Close();
			Assert.True(log.IsDisposed);
			// as when the program ends while a script runs: the main window is gone and the script logs its end
			Exception error = null;
			bool done = false;
			// Clearing SolriRo mimics the program's end. The main window is put back in finally
			// because every test shares it.
			CommandStation.Instance.SolriRo = null;
			try
			{
				new Thread(() =>
				{
					try { CommandStation.Instance.Log("[DRS] L:Script terminated"); }
					catch (Exception ex) { error = ex; }
					done = true;
				}).Start();
				// The log call runs on its own thread and records any exception. The test passes
				// only if it finishes without one.
				Assert.True(Station.Until(() => done));
			}
			finally
			{
				CommandStation.Instance.SolriRo = main;
			}
			Assert.Null(error);
		}
	}
}
