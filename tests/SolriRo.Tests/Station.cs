using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace SolriRo.Tests
{
	/// <summary>Starts the stand-in station on a virtual cable and connects CommandStation to it.</summary>
	sealed class Station : IDisposable
	{
		static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));
		readonly Process socat, station;
		public readonly string StateFile = Path.GetTempFileName();
		/// <summary>The program's end of the cable.</summary>
		public readonly string AppPort;

		public Station()
		{
			string name = Path.Combine(Path.GetTempPath(), "solriro-test-" + Process.GetCurrentProcess().Id);
			string app = AppPort = name + "-app", dev = name + "-st";
			File.Delete(app);
			File.Delete(dev);
			socat = Start("socat", "pty,link=" + app + ",raw,echo=0 pty,link=" + dev + ",raw,echo=0");
			Until(() => File.Exists(app) && File.Exists(dev));
			station = Start("python3", Path.Combine(Stubs, "station.py") + " " + dev + " --state " + StateFile);
			Until(() => new FileInfo(StateFile).Length > 0);
			TestSetup.Main();
			CommandStation.Instance.Connect(app);
			Application.DoEvents();
		}

		static Process Start(string file, string args)
		{
			return Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardInput = true });
		}

		/// <summary>Types a layout action into the stand-in, as a person does.</summary>
		public void Act(string action)
		{
			station.StandardInput.WriteLine(action);
			station.StandardInput.Flush();
		}

		/// <summary>The stand-in's state file, once it holds text.</summary>
		public string State { get { return File.ReadAllText(StateFile); } }

		/// <summary>Waits up to five seconds for a condition, keeping the forms' messages flowing.</summary>
		public static bool Until(Func<bool> condition)
		{
			for (int i = 0; i < 500 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return condition();
		}

		public void Dispose()
		{
			CommandStation.Instance.Disconnect();
			foreach (Process p in new[] { station, socat })
				try { p.Kill(); p.WaitForExit(); } catch (InvalidOperationException) { }
		}
	}
}
