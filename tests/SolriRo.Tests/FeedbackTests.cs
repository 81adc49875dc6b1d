/*
 * Exercises the feedback page, Ext88N_Props, as opened from the main window, whose handle brings
 * the station's lines onto the test thread. The contact count and the sixteen- and eight-contact
 * module spinners must follow each other. Settings, input rows and ES-link rows must reach a
 * Station object on ApplyForm and load back from it. The monitor grid must track contact changes
 * except while frozen. The page is kept between tests, so each test puts the shared CommandStation
 * values back in a finally block, mostly through Reset.
 */
using System.Windows.Forms;
using Xunit;

namespace SolriRo.Tests
{
	public class FeedbackTests
	{
		/// <summary>The feedback page as the main window opens it; the main window's handle makes the station's lines arrive on this thread.</summary>
		static Ext88N_Props OpenFromMain()
		{
			return TestSetup.Page<Ext88N_Props>("Feedback_Label");
		}

		/// <summary>
		/// Restores every shared value the tests change: the contact count to 0, the report delay
		/// to 500 and input 2's SendWhat to 1.
		/// </summary>
		static void Reset(Ext88N_Props page)
		{
			page.Hide();
			CommandStation.Instance.ext88.S88ContactCount = 0;
			CommandStation.Instance.ext88.S88ReportDelay = 500;
			CommandStation.Instance.s16.Inputs[2].SendWhat = 1;
		}

		[Fact]
		public void ModuleCountsFollowTheContactCount()
		{
			Ext88N_Props page = OpenFromMain();
			NumericUpDown contacts = TestSetup.Field<NumericUpDown>(page, "S88ContactCount");
			NumericUpDown sixteen = TestSetup.Field<NumericUpDown>(page, "SixteenModuleCount");
			NumericUpDown eight = TestSetup.Field<NumericUpDown>(page, "EightModuleCount");
			TabControl tabs = TestSetup.Field<TabControl>(page, "tabControl");
			try
			{
				page.Show();
				// Each triple is contacts, sixteen-modules, eight-modules. 40 is 2 × 16 + 8. 44
				// needs a third sixteen (48). 32 is exactly two sixteens. 7 fits in one eight.
				foreach (int[] c in new[] { new[] { 40, 2, 1 }, new[] { 44, 3, 0 }, new[] { 32, 2, 0 }, new[] { 7, 0, 1 } })
				{
					contacts.Value = c[0];
					Assert.Equal(c[0], CommandStation.Instance.ext88.S88ContactCount);
					Assert.Equal(new decimal[] { c[1], c[2] }, new[] { sixteen.Value, eight.Value });
				}
				// Coming from 7 contacts (0 sixteens, 1 eight), setting two sixteens gives 2 × 16
				// + 1 × 8 = 40 contacts.
				sixteen.Value = 2;
				Assert.Equal(40, contacts.Value);
				Assert.Equal(40, CommandStation.Instance.ext88.S88ContactCount);

				// Beyond the 256 contacts a module spinner steps back.
				contacts.Value = 256;
				// At 256 contacts one more eight would pass the limit, so the spinner falls back
				// to 0 and the count stays at 256.
				eight.Value = 1;
				Assert.Equal(0, eight.Value);
				Assert.Equal(256, contacts.Value);

				// With no contacts the monitor tab is removed. With 8 contacts the inputs tab is
				// present.
				contacts.Value = 0;
				Assert.False(tabs.TabPages.Contains(TestSetup.Field<TabPage>(page, "tabPage_Monitor")));
				contacts.Value = 8;
				Assert.True(tabs.TabPages.Contains(TestSetup.Field<TabPage>(page, "tabPage_Inputs")));
			}
			finally
			{
				page.Hide();
				CommandStation.Instance.ext88.S88ContactCount = 0;
			}
		}

		[Fact]
		public void SettingsAndInputsGoToTheStationAndLoadBack()
		{
			Ext88N_Props page = OpenFromMain();
			NumericUpDown contacts = TestSetup.Field<NumericUpDown>(page, "S88ContactCount");
			DataGridView inputs = TestSetup.Field<DataGridView>(TestSetup.Field<InputProps_Panel>(page, "inputProps_Panel"), "InputGrid");
			try
			{
				using (Station station = new Station())
				{
					// Waits for the serial number so the station has answered before the page
					// loads from it.
					CommandStation.Instance.WriteCOMPort("Q:V", "[DEM]");
					Assert.True(Station.Until(() => CommandStation.Instance.SerialNumber == "10001"));
					// Set to 33 locally, so seeing 10 later proves the value came from the
					// station.
					CommandStation.Instance.s16.Inputs[7].OnDelay = 33;

					// Opening the page loads the station's settings and inputs (asked again here: the kept page may have opened before).
					page.Show();
					page.LoadFromModule();
					CommandStation.Instance.WriteCOMPort("Q:C:IN", "[DEM]");
					// The station's 16 contacts make one sixteen-module.
					Assert.True(Station.Until(() => contacts.Value == 16 && CommandStation.Instance.s16.Inputs[7].OnDelay == 10));
					Assert.Equal(1, TestSetup.Field<NumericUpDown>(page, "SixteenModuleCount").Value);

					contacts.Value = 24;
					// 700 in the spinner appears as "RD": 70 in the station's state.
					TestSetup.Field<NumericUpDown>(page, "S88ReportDelay").Value = 700;
					TestSetup.Field<TabControl>(page, "tabControl").SelectedTab = TestSetup.Field<TabPage>(page, "tabPage_Inputs");
					// Lets the newly selected tab lay out its grid before a cell is edited.
					Application.DoEvents();
					inputs.CurrentCell = inputs.Rows[2].Cells[4];
					inputs.BeginEdit(true);
					((ComboBox)inputs.EditingControl).SelectedIndex = 3;
					inputs.EndEdit();
					Assert.Equal("Turn power on", inputs.Rows[2].Cells[4].FormattedValue);
					TestSetup.Call(page, "ApplyForm");
					Assert.True(Station.Until(() => station.State.Contains("\"SW\": 3")));
					Assert.Contains("\"CC\": 24", station.State);
					Assert.Contains("\"RD\": 70", station.State);

					// Changes not applied give way to the station's values.
					CommandStation.Instance.ext88.S88ContactCount = 8;
					page.LoadFromModule();
					Assert.True(Station.Until(() => contacts.Value == 24));
					Assert.Equal(new decimal[] { 1, 1 }, new[] { TestSetup.Field<NumericUpDown>(page, "SixteenModuleCount").Value,
						TestSetup.Field<NumericUpDown>(page, "EightModuleCount").Value });
				}
			}
			finally
			{
				Reset(page);
			}
		}

		[Fact]
		public void EsLinkModulesLoadAndApply()
		{
			Ext88N_Props page = OpenFromMain();
			DataGridView modules = TestSetup.Field<DataGridView>(TestSetup.Field<ES_In_Link_Panel>(page, "es_In_Link_Panel"), "ModuleGrid");
			try
			{
				using (Station station = new Station())
				{
					page.Show();
					// The station supplies two ES-link rows. Row 1 has 17 in column 2, and column
					// 3 is changed to 8 before applying.
					Assert.Equal(2, modules.Rows.Count);
					Assert.Equal("17", modules.Rows[1].Cells[2].Value);
					modules.Rows[1].Cells[3].Value = "8";
					TestSetup.Field<TabControl>(page, "tabControl").SelectedTab = TestSetup.Field<TabPage>(page, "tabPage_ESLink");
					TestSetup.Call(page, "ApplyForm");
					Assert.True(Station.Until(() => station.State.Replace(" ", "").Replace("\n", "").Contains("[\"FB16\",17,8]")));
				}
			}
			finally
			{
				Reset(page);
			}
		}

		[Fact]
		public void MonitorCellsFollowTheContacts()
		{
			Ext88N_Props page = OpenFromMain();
			DataGridView grid = TestSetup.Field<DataGridView>(page, "s88ContactGrid");
			ContactSet[] sets = null;
			var received = new System.Collections.Generic.List<string>();
			// Records every parsed line. The lock guards the list in case Parse runs on another
			// thread.
			CommandStation.ParseEventHandler parse = line => { lock (received) received.Add(line); };
			CommandStation.Instance.Parse += parse;
			try
			{
				using (Station station = new Station())
				{
					page.Show();
					// Contact n lives in sets[(n - 1) / 8] at bit (n - 1) % 8 + 1. So contact 3 is
					// sets[0].Bit3, contact 20 is sets[2].Bit4, and 24 contacts make three grid
					// rows.
					Assert.True(Station.Until(() => CommandStation.Instance.ext88.S88ContactCount == 16));
					CommandStation.Instance.ext88.S88ContactCount = 24;
					sets = CommandStation.Instance.ext88.S88Contacts;
					TestSetup.Field<TabControl>(page, "tabControl").SelectedTab = TestSetup.Field<TabPage>(page, "tabPage_Monitor");
					Assert.Equal(3, grid.Rows.Count);

					station.Act("flip 3");
					station.Act("set 20 1");
					Assert.True(Station.Until(() => sets[2].Bit4 == true));
					Assert.True(sets[0].Bit3);
					// Holds the cell objects for contact 20 (row 2, column 4) and contact 5 (row
					// 0, column 5) to compare identity later.
					object on20 = grid.Rows[2].Cells[4].Value, off5 = grid.Rows[0].Cells[5].Value;
					Assert.NotNull(on20);

					// Frozen, changes leave the monitor's cells as they are.
					TestSetup.Field<ToolStripMenuItem>(page, "FreezeMenuItem").Checked = true;
					station.Act("set 20 0");
					station.Act("flip 5");
					// Waits until the station has reported contact 5, so both frozen changes have
					// arrived before unfreezing.
					Assert.True(Station.Until(() => received.Contains("[CS0] F:5:1")));
					TestSetup.Field<ToolStripMenuItem>(page, "FreezeMenuItem").Checked = false;
					station.Act("flip 6");
					Assert.True(Station.Until(() => sets[0].Bit6 == true));
					// Even after unfreezing and a later change to contact 6, the cells for
					// contacts 20 and 5 keep the objects they held before the freeze.
					Assert.Same(on20, grid.Rows[2].Cells[4].Value);
					Assert.Same(off5, grid.Rows[0].Cells[5].Value);
				}
			}
			finally
			{
				// Unsubscribes, so the handler does not outlive the test.
				CommandStation.Instance.Parse -= parse;
				Reset(page);
			}
		}
	}
}
