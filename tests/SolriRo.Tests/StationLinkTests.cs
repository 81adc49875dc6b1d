/*
 * Drives CommandStation against a station process started by Station. Commands and layout actions
 * come back as power, turnout and feedback events, which the handlers record as short strings. The
 * connection page updates firmware and factory-resets the station. Repeated turnout reports are
 * dropped unless NoPrevCheck is set.
 */
using System.Collections.Generic;
using Xunit;

namespace SolriRo.Tests
{
	public class StationLinkTests
	{
		[Fact]
		public void CommandsAndLayoutReachTheEvents()
		{
			TestSetup.Registry();
			var seen = new List<string>();
			CommandStation.PowerEventHandler power = (s, state) => { lock (seen) seen.Add("P" + state); };
			CommandStation.TurnoutEventHandler turnout = (s, n, state, output) => { lock (seen) seen.Add("T" + n + state + output); };
			CommandStation.FeedbackEventHandler feedback = (s, n, state, bus, address, polarity) => { lock (seen) seen.Add("F" + n + state + bus + address); };
			CommandStation.Instance.PowerChanged += power;
			CommandStation.Instance.TurnoutChanged += turnout;
			CommandStation.Instance.FeedbackChanged += feedback;
			try
			{
				using (Station station = new Station())
				{
					// While Station is connected the hub is not in demo mode, and writes report
					// true. Disposing the Station disconnects, and IsDemo is true again.
					Assert.False(CommandStation.Instance.IsDemo);
					Assert.True(CommandStation.Instance.WriteCOMPort("P:ON", "[DEM]"));
					Assert.True(Station.Until(() => seen.Contains("POn")));
					CommandStation.Instance.WriteCOMPort("T: 5 /*", "[DEM]");
					Assert.True(Station.Until(() => seen.Contains("T5ThrownOn")));
					station.Act("block 3 7");
					Assert.True(Station.Until(() => seen.Contains("F3Ons887")));
					Assert.True(Station.Until(() => CommandStation.Instance.Track_Current > 0));
				}
				Assert.True(CommandStation.Instance.IsDemo);
			}
			finally
			{
				// The handlers are removed in finally because CommandStation.Instance outlives the
				// test.
				CommandStation.Instance.PowerChanged -= power;
				CommandStation.Instance.TurnoutChanged -= turnout;
				CommandStation.Instance.FeedbackChanged -= feedback;
			}
		}

		[Fact]
		public void ConnectionPageUpdatesFirmwareAndResetsTheStation()
		{
			string firmware = System.IO.Path.GetTempFileName();
			// The file starts with "VERSION 2.5" and is longer than one 32-byte data line, so the
			// update sends more than one line.
			System.IO.File.WriteAllText(firmware, "VERSION 2.5 and some more bytes than one data line of thirty-two holds");
			USB_Props page = TestSetup.Page<USB_Props>("USB_Label");
			TestSetup.Field<System.Windows.Forms.TextBox>(page, "Firmware_Box").Text = firmware;
			using (Station station = new Station())
			{
				CommandStation.Instance.WriteCOMPort("T: 4 /*", "[DEM]");
				Assert.True(page.UpdateFirmware(true));
				Assert.True(Station.Until(() => CommandStation.Instance.Version == "2.5"));
				// The reset clears turnout 4, set just before, but the station keeps version 2.5.
				Assert.True(page.FactoryReset(true));
				Assert.Contains("\"turnouts\": {}", station.State);
				Assert.Contains("\"version\": \"2.5\"", station.State);
			}
			// After the station is disconnected the update returns false.
			Assert.False(page.UpdateFirmware(true));
		}

		[Fact]
		public void RepeatedReportsCountOnlyWhileAScriptRuns()
		{
			int reports = 0;
			CommandStation.TurnoutEventHandler count = (s, n, state, output) => reports++;
			CommandStation.Instance.TurnoutChanged += count;
			CommandStation.Instance.Receive("[CS0] T:9 ||");
			CommandStation.Instance.Receive("[CS0] T:9 /*");
			CommandStation.Instance.Receive("[CS0] T:9 /*");
			Assert.Equal(2, reports);
			CommandStation.Instance.NoPrevCheck = true;
			CommandStation.Instance.Receive("[CS0] T:9 /*");
			// With NoPrevCheck set the repeat counts, giving 3. The flag is cleared before the
			// assert so a failure cannot leave it set.
			CommandStation.Instance.NoPrevCheck = false;
			CommandStation.Instance.TurnoutChanged -= count;
			Assert.Equal(3, reports);
		}
	}
}
