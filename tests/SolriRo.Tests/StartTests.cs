using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SolriRo.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowIsTheHubsWindowAndShowsThePower()
		{
			TestSetup.Registry();
			Module_Main main = new Module_Main();
			Assert.Same(main, CommandStation.Instance.SolriRo);

			CommandStation.Instance.Receive("[CS0] P:OFF");
			CommandStation.Instance.Receive("[CS0] P:ON");
			Assert.True(TestSetup.Field<OnOffPanel>(main, "Power_Panel").On);
			Assert.Equal("Power ON", TestSetup.Field<Label>(main, "Power_Label").Text);
			CommandStation.Instance.SolriRo = null;
		}

		[Fact]
		public void LoggedLineReachesTheLogWindowAndItsFile()
		{
			TestSetup.Registry();
			string file = Path.GetTempFileName();
			Logging_Props log = new Logging_Props();
			TestSetup.Field<TextBox>(log, "FileName").Text = file;
			TestSetup.Field<CheckBox>(log, "LogToFile").Checked = true;

			Assert.False(CommandStation.Instance.WriteCOMPort("Q:P", "[DEM]"));
			TestSetup.Field<ToolStripMenuItem>(log, "Freeze").Checked = true;
			CommandStation.Instance.Log("frozen line");
			TestSetup.Field<CheckBox>(log, "LogToFile").Checked = false;

			ListBox list = TestSetup.Field<ListBox>(log, "logListBox");
			Assert.Contains("[DEM] Q:P", list.Items.Cast<string>());
			Assert.DoesNotContain("frozen line", list.Items.Cast<string>());
			Assert.Contains("[DEM] Q:P", File.ReadAllLines(file));
		}
	}
}
