/*
 * Drives locomotives through driver windows opened from the main window and checks the results
 * against the state of a Station object. Speed, direction and function changes made in a
 * Drive_Panel must reach that state. Changes the station makes itself must come back into the
 * panel's slider, checkboxes and direction label. Opening a driver must also read the station's
 * speed steps and loco slots into CommandStation.Instance.cmd. Each test runs inside
 * WithMainWindow, which closes every driver and clears the shared loco lists afterwards, so later
 * tests start empty.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace SolriRo.Tests
{
	public class DriveTests
	{
		/// <summary>The stand-in's state of one loco, e.g. "S":40 ... as "D1F9S40".</summary>
		static string Loco(Station station, int address)
		{
			// Whitespace is stripped from State first, so the pattern matches however the JSON is
			// laid out. For example, "3":{"D":1,"F":9,"S":40} becomes "D1F9S40". An absent loco
			// gives an empty string.
			Match m = Regex.Match(Regex.Replace(station.State, @"\s", ""), "\"" + address + "\":{\"D\":(\\d),\"F\":(\\d+),\"S\":(\\d+)");
			return m.Success ? "D" + m.Groups[1].Value + "F" + m.Groups[2].Value + "S" + m.Groups[3].Value : "";
		}

		static void Press(SpeedSlider slider, MouseButtons button)
		{
			// Calls the slider's non-public AnyMouseDown with a click at (100, 60) and the chosen
			// button.
			TestSetup.Call(slider, "AnyMouseDown", slider, new MouseEventArgs(button, 1, 100, 60, 0));
		}

		/// <summary>Runs a test with the main window up, so the station's reports come on this thread.</summary>
		static void WithMainWindow(Action<Module_Main> test)
		{
			Module_Main main = TestSetup.Main();
			try
			{
				test(main);
			}
			finally
			{
				// Iterates over a copy, because closing a driver removes it from
				// Control_Props.drivers, as the single remaining driver at the end of the first
				// test shows.
				foreach (Drive_Props driver in Control_Props.drivers.ToArray())
					driver.Close();
				CommandStation.Instance.Locos.Clear();
				CommandStation.Instance.cmd.AddressSteps.Clear();
				CommandStation.Instance.cmd.ActualSlots.Clear();
			}
		}

		[Fact]
		public void DriversFromTheMainWindowDriveTheirLocosAndFollowTheStation()
		{
			WithMainWindow(main =>
			{
				using (Station station = new Station())
				{
					// OnClick is protected, so it is called through reflection. Each click on
					// Drive_Label opens one more driver.
					MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null);
					IndicatorLabel label = TestSetup.Field<IndicatorLabel>(main, "Drive_Label");
					click.Invoke(label, new object[] { EventArgs.Empty });
					click.Invoke(label, new object[] { EventArgs.Empty });
					Assert.Equal(2, Control_Props.drivers.Count);
					Assert.All(Control_Props.drivers, d => Assert.True(d.Visible));

					Drive_Panel three = TestSetup.Field<Drive_Panel>(Control_Props.drivers[0], "drive_Panel");
					Drive_Panel seven = TestSetup.Field<Drive_Panel>(Control_Props.drivers[1], "drive_Panel");
					three.locoAddress.Value = 3;
					seven.locoAddress.Value = 7;
					Assert.Equal(7, Control_Props.drivers[1].LocoAddress);
					SpeedSlider slider3 = TestSetup.Field<SpeedSlider>(three, "speedSlider");
					SpeedSlider slider7 = TestSetup.Field<SpeedSlider>(seven, "speedSlider");
					CheckBox[] functions3 = TestSetup.Field<CheckBox[]>(three, "functions");

					slider3.Value = 40;
					// The right press gives direction 1, and functions 0 and 3 add up to 1 + 8 =
					// 9. That gives "D1F9S40" for loco 3, while loco 7 only gets speed 80.
					Press(slider3, MouseButtons.Right);
					functions3[0].Checked = true;
					functions3[3].Checked = true;
					slider7.Value = 80;
					Assert.True(Station.Until(() => Loco(station, 3) == "D1F9S40" && Loco(station, 7) == "D0F0S80"));
					// A middle press brings loco 7 to speed 0 both at the station and on the
					// slider.
					Press(slider7, MouseButtons.Middle);
					Assert.True(Station.Until(() => Loco(station, 7) == "D0F0S0"));
					Assert.Equal(0, slider7.Value);

					// F 5 is 1 + 4, so functions 0 and 2 end up checked. D 0 shows as "Forward".
					station.Act("loco 3 S 20 D 0 F 5");
					Assert.True(Station.Until(() => slider3.Value == 20));
					Assert.Equal(new[] { true, false, true, false }, functions3.Take(4).Select(f => f.Checked));
					Assert.Equal("Forward", TestSetup.Field<Label>(three, "Direction_Label").Text);
					Assert.Equal("D0F5S20", Loco(station, 3));

					Control_Props.drivers[0].Close();
					Assert.Single(Control_Props.drivers);
				}
			});
		}

		[Fact]
		public void OpeningADriverReadsTheStationsStepsAndSlots()
		{
			WithMainWindow(main =>
			{
				using (Station station = new Station())
				{
					// Puts loco 5 at the station with speed 12, direction 1 and functions 6,
					// meaning functions 1 and 2, and sets its steps code to 1. A new driver then
					// reads code 1 as "14 steps" and direction 1 as Reverse.
					CommandStation.Instance.WriteCOMPort("A:5 S 12 D 1 F 6", "[DEM]");
					CommandStation.Instance.WriteCOMPort("C:DCC AS 5:1", "[DEM]");
					Assert.True(Station.Until(() => station.State.Contains("\"steps\": 1")));

					Drive_Props driver = new Drive_Props();
					driver.Show();
					CMD cmd = CommandStation.Instance.cmd;
					Assert.True(Station.Until(() => cmd.ActualSlots.Count == 1));
					Assert.Equal(new[] { "5 14 steps" }, cmd.AddressSteps.Select(s => s.Address + " " + s.Steps));
					LocoSlot slot = cmd.ActualSlots[0];
					Assert.Equal("5 12 Reverse", slot.Address + " " + slot.Speed + " " + slot.Direction);
					Assert.Equal(new[] { false, true, true, false }, slot.Functions.Take(4));

					CommandStation.Instance.WriteCOMPort("C:DCC AS 5:3", "[DEM]");
					Assert.True(Station.Until(() => cmd.AddressSteps[0].Steps == "128 steps"));
					// Changing the code to 3 gives "128 steps" and updates the existing entry
					// instead of adding a second one.
					Assert.Single(cmd.AddressSteps);
					driver.Close();
				}
			});
		}
	}
}
