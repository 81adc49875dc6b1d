/*
 * Exercises switchboards against a station process. A board opened from the main window sends
 * throw, close and aspect commands, follows station reports, and handles GO and STOP. Tests also
 * cover a board's saved settings per base address and the aspect grid's row menu. Button reaches a
 * board's buttons and Press fakes a left click through private handlers via TestSetup. Saved
 * registry values are deleted first so earlier runs do not change the result.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SolriRo.Tests
{
	public class SwitchboardTests
	{
		static TurnoutButtons Button(Switchboard_Props board, int i)
		{
			// Buttons are private fields named turnoutButtons_0, turnoutButtons_1 and so on inside
			// the board's turnout_Panel.
			return TestSetup.Field<TurnoutButtons>(TestSetup.Field<Switchboard_Panel>(board, "turnout_Panel"), "turnoutButtons_" + i);
		}

		static void Press(TurnoutButtons button, string radio)
		{
			MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
			// A press is its mouse-down handler followed by its mouse-up handler, for the given
			// radio's name.
			TestSetup.Call(button, radio + "_MouseDown", button, left);
			TestSetup.Call(button, radio + "_MouseUp", button, left);
		}

		static AspectConfig Aspect(int aspect, string steady)
		{
			return new AspectConfig { Aspect = aspect, SteadyImage = steady };
		}

		[Fact]
		public void BoardFromTheMainWindowDrivesAndFollowsTheStation()
		{
			TestSetup.Registry();
			Program.ModuleKey.SetValue("Switch/Address", "17");
			// Address 17 becomes the board's base, and deleting its saved value makes the board
			// start from defaults.
			Program.ModuleKey.DeleteValue("Control/SwitchConfigs/17", false);
			Module_Main main = TestSetup.Main();
			using (Station station = new Station())
			{
				// a board opened after a turnout was reported shows it as reported
				bool reported = false;
				CommandStation.TurnoutEventHandler seen = (s, n, state, output) => reported |= n == 21;
				CommandStation.Instance.TurnoutChanged += seen;
				station.Act("turnout 21 /");
				Assert.True(Station.Until(() => reported));
				CommandStation.Instance.TurnoutChanged -= seen;

				Label label = TestSetup.Field<Label>(main, "Switchboard_Label");
				// OnClick is protected, so reflection raises the label's click as a user's click
				// would.
				typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(label, new object[] { EventArgs.Empty });
				Switchboard_Props board = Control_Props.switchboards.Last();
				Assert.True(board.Visible);
				Assert.Equal("IB 3-Switch turnouts 17-32", board.Text);
				TurnoutButtons first = Button(board, 0), fifth = Button(board, 4);
				// Button i drives turnout 16 + i on this board. Button 5 is turnout 21, reported
				// before the board opened, and button 4 is turnout 20.
				Assert.Equal(16m, first.Turnout);
				Assert.True(Station.Until(() => Button(board, 5).State == ThrownClosed.Thrown));

				// a press sends "T: 16 /*" then "T: 16 //", a station-side throw moves the button
				Press(first, "Throw_Button");
				Assert.True(Station.Until(() => station.State.Contains("\"16\": \"//\"")));
				Press(first, "Close_Button");
				Assert.True(Station.Until(() => station.State.Contains("\"16\": \"||\"")));
				station.Act("turnout 20 /");
				Assert.True(Station.Until(() => fifth.State == ThrownClosed.Thrown));

				// the aspect picker sends the aspect; the station's "T:20 A 2" turns the button to its number
				TestSetup.Call(fifth, "AspectPicker_ItemClicked", fifth, new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Tag = Aspect(2, "") }));
				Assert.True(Station.Until(() => fifth.Mode == Modes.AspectNumber));
				// The station's state holds the aspect number 2 for turnout 20.
				Assert.Contains("\"20\": 2", station.State);
				// another controller switching the output leaves it an aspect button: its press sends the number
				CommandStation.Instance.Receive("[CS0] T:20 /*");
				TestSetup.Field<NumericUpDown>(fifth, "Aspect_Number").Value = 5;
				Press(fifth, "Throw_Button");
				Assert.True(Station.Until(() => station.State.Contains("\"20\": 5")), station.State);

				// GO powers the track; STOP first stops the locos (E:ON), then, while GO blinks, switches power off
				Switchboard_Panel panel = TestSetup.Field<Switchboard_Panel>(board, "turnout_Panel");
				RadioButton go = TestSetup.Field<RadioButton>(panel, "GO_Button"), stop = TestSetup.Field<RadioButton>(panel, "Stop_Button");
				go.Checked = true;
				// Each click is raised by checking the radio and calling its handler directly.
				TestSetup.Call(panel, "GO_Button_Click", go, EventArgs.Empty);
				Assert.True(Station.Until(() => station.State.Contains("\"power\": true")));
				stop.Checked = true;
				TestSetup.Call(panel, "Stop_Button_Click", stop, EventArgs.Empty);
				Assert.True(Station.Until(() => ((GO_RadioButton)go).Blinking));
				// After the first STOP, GO blinks and stays checked; the second STOP switches
				// power off and checks STOP.
				Assert.True(go.Checked);
				stop.Checked = true;
				TestSetup.Call(panel, "Stop_Button_Click", stop, EventArgs.Empty);
				Assert.True(Station.Until(() => stop.Checked && station.State.Contains("\"power\": false")));

				board.Close();
				// Closing removes the board from Control_Props.switchboards.
				Assert.DoesNotContain(board, Control_Props.switchboards);
			}
		}

		[Fact]
		public void BoardConfigRoundTripsThroughItsXmlAndReset()
		{
			TestSetup.Registry();
			Program.ModuleKey.DeleteValue("Control/SwitchConfigs/33", false);
			Program.ModuleKey.DeleteValue("Control/SwitchConfigs/49", false);
			Switchboard_Props board = new Switchboard_Props();
			board.FirstTurnout = 33;
			TurnoutButtons button = Button(board, 3);
			// Here button i drives turnout FirstTurnout - 1 + i: 33 - 1 + 3 = 35, and later 49 - 1
			// + 3 = 51.
			Assert.Equal(35m, button.Turnout);
			ButtonPanelConfig config = new ButtonPanelConfig(button.Config) { Decoder = Decoders.Switch, Mode = Modes.Images };
			config.Aspects.Add(Aspect(1, "red.png"));
			config.Aspects.Add(Aspect(2, "green.png"));
			button.Config = config;

			// each base address keeps its board: leaving 33 saves it, coming back reads it, Reset forgets it
			string xml = board.Config;
			Assert.Contains("<TurnoutAddress>33</TurnoutAddress>", xml);
			// Moving to 49, which has no saved settings, leaves the button without aspects.
			board.FirstTurnout = 49;
			Assert.Empty(button.Aspects);
			Assert.Equal(51m, button.Turnout);
			board.FirstTurnout = 33;
			Assert.Equal(2, button.Aspects.Count);
			TestSetup.Call(board, "ResetButton_Click", board, EventArgs.Empty);
			Assert.Empty(button.Aspects);
			Assert.Equal(Modes.Turnouts, button.Mode);
			// Reset clears the button and deletes the saved value for 33.
			Assert.Null(Program.ModuleKey.GetValue("Control/SwitchConfigs/33"));

			// what Export wrote, read back as Import does
			board.Config = xml;
			Assert.Equal(new[] { "red.png", "green.png" }, button.Aspects.Select(a => a.SteadyImage));
			Assert.Equal(Modes.Images, button.Mode);
			Assert.Equal(Decoders.Switch, button.Config.Decoder);
			Assert.Equal(35m, button.Turnout);
			board.Dispose();
		}

		[Fact]
		public void AspectGridEditsTheButtonsAspects()
		{
			TestSetup.Registry();
			string on = Path.Combine(Path.GetTempPath(), "solriro-blink-on.png");
			using (Bitmap picture = new Bitmap(33, 85))
				picture.Save(on);
			ButtonPanelConfig config = new ButtonPanelConfig();
			config.Aspects.Add(new AspectConfig { Aspect = 1, BlinkOnImage = on });
			config.Aspects.Add(Aspect(2, ""));
			Aspect_Props page = new Aspect_Props(config);
			page.Show();
			try
			{
				DataGridView grid = TestSetup.Field<DataGridView>(page, "aspectsGrid");
				Assert.Equal(2, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
				Assert.Equal(new Size(33, 85), ((Image)grid.Rows[0].Cells["BlinkOn"].Value).Size);
				// The BlinkOff cell, which has no file, shows an image of another size.
				Assert.NotEqual(new Size(33, 85), ((Image)grid.Rows[0].Cells["BlinkOff"].Value).Size);

				// row menu: insert before the selected row, move it down and up, delete it
				grid.CurrentCell = grid.Rows[1].Cells[0];
				// The page edits the given config in place, so its Aspects list shows each step.
				// Insert puts a new aspect 0 before the current row: 1, 0, 2.
				TestSetup.Call(page, "insertRowToolStripMenuItem_Click", page, EventArgs.Empty);
				Assert.Equal(new[] { 1m, 0m, 2m }, config.Aspects.Select(a => a.Aspect));
				TestSetup.Call(page, "downRowToolStripMenuItem_Click", page, EventArgs.Empty);
				Assert.Equal(new[] { 1m, 2m, 0m }, config.Aspects.Select(a => a.Aspect));
				grid.CurrentCell = grid.Rows[1].Cells[0];
				// Down moved the new row to the end. Up on row 1 (aspect 2) gives 2, 1, 0, and
				// delete then removes aspect 2, the row just moved.
				TestSetup.Call(page, "upRowToolStripMenuItem_Click", page, EventArgs.Empty);
				Assert.Equal(new[] { 2m, 1m, 0m }, config.Aspects.Select(a => a.Aspect));
				TestSetup.Call(page, "deleteRowToolStripMenuItem_Click", page, EventArgs.Empty);
				Assert.Equal(new[] { 1m, 0m }, config.Aspects.Select(a => a.Aspect));

				TestSetup.Field<RadioButton>(page, "switchRadio").Checked = true;
				Assert.Equal(Decoders.Switch, config.Decoder);
			}
			finally
			{
				// Disposed and the picture deleted in finally, even if an assert fails.
				page.Dispose();
				File.Delete(on);
			}
		}
	}
}
