/*
 * Runs script lines through ScriptEngine and checks what they log. Run subscribes to
 * CommandStation's Logging event, starts the engine and pumps window messages until "[DRS]
 * L:Script terminated" appears. Drs then keeps only the script's own lines. Optional callbacks
 * inject station reports before the run or act on the engine while it runs. Some tests start a
 * Station to talk to a station process over a virtual cable, or use TestSetup reflection to reach
 * private fields and handlers. The main window and CommandStation.Instance are shared by every
 * test, so each undoes its subscriptions and flags in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace SolriRo.Tests
{
	public class ScriptTests
	{
		/// <summary>Runs a script to its end, keeping the window's messages flowing; returns the lines it logged.</summary>
		static List<string> Run(string[] lines, Action beforeRun = null, Action<ScriptEngine, List<string>> whileRunning = null)
		{
			// Creates and shows the shared main window on first use, so CommandStation has its
			// window before any engine starts.
			TestSetup.Main();
			var log = new List<string>();
			// Lines may be added on another thread than the test's, so adding and reading both
			// lock the list.
			CommandStation.LogHandler logged = l => { lock (log) log.Add(l); };
			CommandStation.Instance.Logging += logged;
			ScriptEngine engine = new ScriptEngine(lines);
			try
			{
				if (beforeRun != null)
					beforeRun();
				engine.Run();
				// whileRunning is called once Run has returned, while the script may still be
				// running. It can wait for a state or act on the engine before the final wait.
				if (whileRunning != null)
					whileRunning(engine, log);
				// Until pumps messages for up to five seconds. On a timeout the whole log becomes
				// the failure message.
				Assert.True(Station.Until(() => { lock (log) return log.Contains("[DRS] L:Script terminated"); }), string.Join("\n", log));
			}
			finally
			{
				// Stopping the engine and removing the handler in finally keeps a failed or
				// timed-out test from leaving a running script or a stale subscriber for the next
				// test.
				engine.Stop();
				CommandStation.Instance.Logging -= logged;
			}
			return log;
		}

		/// <summary>What the script itself logged.</summary>
		static List<string> Drs(List<string> log)
		{
			// Keeps only lines that start with "[DRS] L:" and cuts that eight-character prefix off
			// with Substring(8). Uses the same lock as Run's handler, since tests also call it
			// while the script runs.
			lock (log)
				return log.Where(l => l.StartsWith("[DRS] L:")).Select(l => l.Substring(8)).ToList();
		}

		static List<string> Script(params string[] lines)
		{
			return Drs(Run(lines));
		}

		[Fact]
		public void ExpressionsAndConditions()
		{
			List<string> log = Script(
				"VAR(2) a",
				"VAR b",
				"$b = $a * 3",
				"VAR s",
				"ASSIGN(x + $a) s",
				"VAR c",
				"$c = 10 - 3 - 2 * 2 : 4",
				"LOG b=$b s=$s c=$c",
				"IF($b >= 6) LOG ge",
				"IF($b != 6) LOG ne",
				"IF(abc < abd) LOG less",
				"IF(0) LOG zero",
				"IF(text) LOG text",
				"$s = $s - 1");
			// b = 2 * 3 = 6. ASSIGN(x + $a) joins text and number into "x2". 2 * 2 : 4 gives 1,
			// and 10 - 3 - 1 gives 6. "ne" and "zero" are absent because 6 != 6 and 0 are false,
			// while "abc < abd" and the non-empty text are true. Subtracting from the string "x2"
			// logs the error before the end.
			Assert.Equal(new[] { "b=6 s=x2 c=6", "ge", "less", "text", "ERROR: cannot apply '*', '/', ':' or '-' to strings", "Script terminated" }, log);
		}

		[Fact]
		public void PromptWindowTakesNewTextWhileItIsShown()
		{
			// Windows checks this under a debugger: a window's controls are changed on its own thread only
			Control.CheckForIllegalCrossThreadCalls = true;
			// With the check on, touching a control from a thread other than its own throws. The
			// second PROMPT must update the shown window without such an error reaching the log.
			try
			{
				List<string> log = Script(
					"PROMPT(None::Test) first",
					"PAUSE(300)",
					"PROMPT(None::Test) second",
					"LOG shown",
					"PROMPT(Close)");
				Assert.Equal(new[] { "shown", "Script terminated" }, log);
			}
			finally
			{
				// The flag is static and process-wide, so it is switched off again even if the
				// test fails.
				Control.CheckForIllegalCrossThreadCalls = false;
			}
		}

		[Fact]
		public void ResumeGoesOnAfterAPauseWithoutTimeout()
		{
			List<string> log = Drs(Run(new[] { "PAUSE", "LOG resumed" }, null, (engine, running) =>
			{
				// Waiting for the private "paused" field makes Resume come only after the engine
				// is inside the untimed PAUSE.
				Assert.True(Station.Until(() => TestSetup.Field<bool>(engine, "paused")));
				engine.Resume();
			}));
			Assert.Equal(new[] { "resumed", "Script terminated" }, log);
		}

		[Fact]
		public void LabelsAndSubroutines()
		{
			List<string> log = Script(
				"VAR(0) n",
				"loop:",
				"$n = $n + 1",
				"IF($n < 3) GOTO loop",
				"GOSUB sub",
				"LOG after $n",
				"RETURN",
				"LOG never",
				"sub:",
				"GOSUB inner",
				"LOG sub $n",
				"RETURN",
				"inner:",
				"LOG inner",
				"RETURN");
			// The loop runs $n to 3. The nested GOSUBs return in order, logging inner, then sub 3,
			// then after 3. The RETURN at top level ends the script, so "LOG never" is not
			// reached.
			Assert.Equal(new[] { "inner", "sub 3", "after 3", "Script terminated" }, log);
		}

		[Fact]
		public void ScriptErrorsAreLoggedWithTheirLine()
		{
			List<string> log = Script(
				"twice:",
				"twice:",
				"FOO 1",
				"ASSIGN(1) nothing");
			// Script line numbers count from 0. The duplicate label names the first declaration at
			// 0, and FOO, the third line, is reported at 2. The script goes on after each error,
			// so all three are logged.
			Assert.Equal(new[] {
				"ERROR: label 'twice:' already declared at line 0",
				"ERROR: Unknown script keyword, label or variable: FOO at line: 2",
				"ERROR: variable 'nothing' not declared",
				"Script terminated" }, log);
		}

		[Fact]
		public void EventsRunTheirHandlerBetweenLines()
		{
			var lines = new List<string> { "LOG first", "LOG second", "STOP" };
			foreach (string name in new[] { "POWER", "TURNOUT", "FEEDBACK", "BLOCKENTER", "BLOCKLEAVE", "SHORT" })
				lines.AddRange(new[] { "ON " + name, "LOG $$EVENT:$$ARGS:$$PARMS", "RETURN" });
			List<string> log = Drs(Run(lines.ToArray(), () =>
			{
				// Turns off the filter for repeated reports, so every injected report reaches the
				// script's handlers even if it matches the last known state.
				CommandStation.Instance.NoPrevCheck = true;
				foreach (string report in new[] { "P:ON", "T:5 /*", "F:3:1", "F:4:1 s88 7 +", "F:4:0 s88 7 +", "S:1" })
					CommandStation.Instance.Receive("[CS0] " + report);
			}));
			// The reports are received before the engine runs, yet their handlers run between
			// "first" and "second". Each line shows event, arguments and parameters, e.g. "F:4:1
			// s88 7 +" becomes BLOCKENTER with 4 and 7. No FEEDBACK line appears for it.
			Assert.Equal(new[] { "first", "POWER:On:", "TURNOUT:5:/*", "FEEDBACK:3:On", "BLOCKENTER:4:7", "BLOCKLEAVE:4:7", "SHORT:1:", "second", "Script terminated" }, log);
			// The flag is false again once the script has ended.
			Assert.False(CommandStation.Instance.NoPrevCheck);
		}

		[Fact]
		public void ImportSendsASettingsFileToTheStation()
		{
			Module_Main window = TestSetup.Main();
			string backup = Path.GetTempFileName(), file = Path.GetTempFileName();
			CommandStation cs = CommandStation.Instance;
			// Saves the current settings so the finally block can import them back for later
			// tests.
			using (Stream stream = File.Create(backup))
				new XmlSerializer(typeof(Module_Main.Settings)).Serialize(stream, new Module_Main.Settings { ext88 = cs.ext88, xnet = cs.xnet, rsbus = cs.rsbus, s16 = cs.s16, cmd = cs.cmd });
			// a module with base 5 whose sixteen controls name turnouts 5 to 12
			string module = "<ext88Modules><module><controls>" + string.Concat(Enumerable.Range(0, 16).Select(i => "<control><turnout>" + (5 + i / 2) + "</turnout></control>")) +
				"</controls><moduleBase>5</moduleBase></module></ext88Modules>";
			File.WriteAllText(file, "<Settings><ext88><S88FirstContact>32</S88FirstContact><S88ContactCount>48</S88ContactCount>" +
				"<S88ReportAfterPowerOn>true</S88ReportAfterPowerOn><S88ReportDelay>700</S88ReportDelay>" + module + "</ext88>" +
				"<cmd><PowerOnAtStartup>true</PowerOnAtStartup></cmd></Settings>");
			try
			{
				using (Station station = new Station())
				{
					// $IMPORT returns True for a readable file. It returns False for a missing one
					// and logs an "[ERR] Cannot import" line.
					List<string> log = Run(new[] { "VAR r", "$r = $IMPORT(true) " + file, "LOG $r", "$r = $IMPORT(true) " + file + ".missing", "LOG $r" });
					Assert.Equal(new[] { "True", "False", "Script terminated" }, Drs(log));
					Assert.Contains(log, l => l.StartsWith("[ERR] Cannot import " + file + ".missing"));
					Assert.True(cs.cmd.PowerOnAtStartup);
					ext88.ext88Module read = cs.ext88.ext88Modules.Single();
					Assert.Equal(5, read.moduleBase);
					Assert.Equal(new[] { 5, 12 }, new[] { read.controls[0].turnout, read.controls[15].turnout });
					// The settings reach the station over the cable later, so the check polls the
					// state file. The delay of 700 shows there as 70.
					Assert.True(Station.Until(() => station.State.Contains("\"CB\": 32") && station.State.Contains("\"CC\": 48") &&
						station.State.Contains("\"RO\": 1") && station.State.Contains("\"RD\": 70")), station.State);
				}
			}
			finally
			{
				Assert.True(window.ImportSettings(true, backup));
			}
			// After the backup is imported again, PowerOnAtStartup is expected to be false.
			Assert.False(cs.cmd.PowerOnAtStartup);
		}

		[Fact]
		public void ScriptDrivesTheStandInStation()
		{
			// The dialog runs modally on the window's thread; the user's answer comes on that thread too.
			Timer user = new Timer { Interval = 50 };
			// A forms Timer ticks on the window's thread, even inside the modal dialog's loop.
			// Once InputForm's private _Instance is visible, it types 17 and clicks OK.
			user.Tick += (s, e) =>
			{
				Form input = typeof(InputForm).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) as Form;
				if (input != null && input.Visible)
				{
					TestSetup.Field<TextBox>(input, "InputBox").Text = "17";
					TestSetup.Field<Button>(input, "OkButton").PerformClick();
				}
			};
			using (Station station = new Station())
			{
				List<string> log = null;
				user.Start();
				try
				{
					log = Run(new[] {
						"POWER ON",
						"TURNOUT 5 /",
						"FLUSH",
						"LOG waiting",
						"WAITFOR(5000) F:\\s*3:1",
						"WRITECV 3 7",
						"VAR cv",
						"$cv = $READCV 3",
						"VAR p",
						"$p = $POWER",
						"VAR t",
						"$t = $TURNOUT 5",
						"VAR answer",
						"$answer = $INPUT(Question:42:Test) Value?",
						"LOG power=$p turnout=$t cv=$cv answer=$answer",
						"wait:",
						"PAUSE",
						"GOTO wait",
						"ON USBDISCONNECT",
						"LOG $$EVENT:$$ARGS",
						"RETURN",
						"ON USBCONNECT",
						"LOG $$EVENT:$$ARGS",
						"STOP" }, null, (engine, running) =>
					{
						// The WAITFOR pattern F:\s*3:1 is met only after "flip 3" makes the
						// station report feedback 3 on.
						Assert.True(Station.Until(() => Drs(running).Contains("waiting")));
						station.Act("flip 3");
						Assert.True(Station.Until(() => Drs(running).Any(l => l.StartsWith("power="))));
						// Connecting again while the script loops in PAUSE raises USBDISCONNECT,
						// whose handler returns to the loop, then USBCONNECT, whose handler stops
						// the script.
						CommandStation.Instance.Connect(station.AppPort);
					});
				}
				finally
				{
					// Disposing the timer in finally stops it from clicking dialogs in later
					// tests.
					user.Dispose();
				}
				// "TURNOUT 5 /" reads back as "//" from both $TURNOUT and the station's state.
				// WRITECV 3 7 reads back as 7.
				Assert.Equal(new[] { "waiting", "power=ON turnout=// cv=7 answer=17", "USBDISCONNECT:IB 3", "USBCONNECT:IB 3", "Script terminated" }, Drs(log));
				string state = station.State;
				Assert.Contains("\"power\": true", state);
				Assert.Matches("\"5\": \"//\"", state);
				Assert.Matches("\"SVC\": \\{\\s*\"3\": 7", state);
				Assert.Matches("\"3\": 1", state);
			}
		}

		static Script_Panel Panel()
		{
			return TestSetup.Field<Script_Panel>(TestSetup.Page<Script_Props>("Script_Label"), "script_Panel");
		}

		[Fact]
		public void LabelFontTakesAListOfStyles()
		{
			// The style part after the size is a comma-separated list, combined into one
			// FontStyle.
			using (System.Drawing.Font font = (System.Drawing.Font)TestSetup.Call(Panel(), "ParseFont", "Sans:10:Bold, Italic"))
				Assert.Equal(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, font.Style);
		}

		[Fact]
		public void CtrlSThatCannotSaveKeepsTheEditedScript()
		{
			Script_Panel panel = Panel();
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), file = Path.Combine(dir, "t.drs");
			Directory.CreateDirectory(dir);
			File.WriteAllText(file, "LOG one");
			// Setting the file name loads that file into ScriptText, as the next check shows.
			TestSetup.Field<TextBox>(panel, "FileName").Text = file;
			TextBox text = TestSetup.Field<TextBox>(panel, "ScriptText");
			Assert.Equal("LOG one", text.Text);
			// the user types a line; then the file's folder goes away
			text.AppendText("\nLOG two");
			text.Modified = true;
			// Calls the text-changed handler directly, as a user's typing would; it enables the
			// Save button.
			TestSetup.Call(panel, "ScriptText_TextChanged", text, EventArgs.Empty);
			Assert.True(TestSetup.Field<Button>(panel, "SaveButton").Enabled);
			Directory.Delete(dir, true);

			bool told = false;
			Timer user = new Timer { Interval = 50 };
			// The failed save shows a modal form. The timer closes every modal form it finds and
			// records that one appeared.
			user.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
				{
					told = true;
					form.Close();
				}
			};
			user.Start();
			try
			{
				TestSetup.Call(panel, "ScriptText_KeyDown", text, new KeyEventArgs(Keys.Control | Keys.S));
			}
			finally
			{
				user.Dispose();
			}
			Assert.True(told);
			// The edit is kept: the text is still marked modified and Save stays enabled.
			Assert.True(text.Modified);
			Assert.True(TestSetup.Field<Button>(panel, "SaveButton").Enabled);
		}
	}
}
