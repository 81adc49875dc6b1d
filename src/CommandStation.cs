/*
 * The hub between the program and the command station. It holds the station's settings models,
 * writes command lines to the serial port and reads the station's lines on a thread of its own
 * (Mono never raises SerialPort.DataReceived). Every line is logged; every incoming line raises
 * Parse and the station's reports turn into the events and models below. Reports have the form
 * "[CS0] <body>", for example "[CS0] P:ON", "[CS0] T:5 /*", "[CS0] F:3:1 s88 12 +",
 * "[CS0] A:3 S 40 D 0 F 5", "[CS0] V:1.00 10001 A", "[CS0] C:S88 CB 0 CC 16 RO 0 RD 50".
 * While no port is open the program runs in demo mode: WriteCOMPort only logs the line.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace SolriRo
{
	public class CommandStation
	{
		public delegate void LogHandler(string log);
		public delegate void ParseEventHandler(string incoming);
		public delegate void PowerEventHandler(string sender, OnOff state);
		public delegate void EmergencyEventHandler(string sender, OnOff state);
		public delegate void TurnoutEventHandler(string sender, int turnout, ThrownClosed state, OnOff output);
		public delegate void AspectEventHandler(string sender, int turnout, int aspect);
		public delegate void FeedbackEventHandler(string sender, int feedback, OnOff state, ContactSet.BUS_t bus, int address, char polarity);
		public delegate void ShortEventHandler(string sender, int bus);
		public delegate void USBConnectEventHandler(string device);
		public delegate void ModuleConfigHandler();
		public delegate void SerialEventHandler(string serial);

		public event LogHandler Logging;
		public event ParseEventHandler Parse;
		public event PowerEventHandler PowerChanged;
		public event EmergencyEventHandler EmergencyChanged;
		public event TurnoutEventHandler TurnoutChanged;
		public event AspectEventHandler AspectChanged;
		public event FeedbackEventHandler FeedbackChanged;
		public event ShortEventHandler ShortChanged;
		public event USBConnectEventHandler USBConnected, USBDisconnected;
		public event ModuleConfigHandler ModuleConfigRead;
		public event SerialEventHandler SerialNumberChanged, SerialSuffixChanged;
		/// <summary>Raised when a settings model was changed by the user, not by the station.</summary>
		public static event Action SettingsChanged;

		private static int changeDepth;
		private static bool parsing;

		public static CommandStation Instance { get; } = new CommandStation();

		public ext88 ext88 = new ext88();
		public XNET xnet = new XNET();
		public RSBus rsbus = new RSBus();
		public S16 s16 = new S16();
		public CMD cmd = new CMD();
		/// <summary>Every loco the station reported, by address.</summary>
		public Dictionary<int, Loco> Locos = new Dictionary<int, Loco>();

		/// <summary>The main window; forms and the script engine invoke on its thread.</summary>
		public Module_Main SolriRo;
		public string CommandSet = string.Empty;
		public bool IsDR = false;
		/// <summary>Set while a script runs: every report raises its event, also when it repeats the last one.</summary>
		public bool NoPrevCheck;
		public string ConnectVia { get; private set; } = "Demo";
		public string Version { get; private set; } = string.Empty;
		public string SerialNumber { get; private set; } = string.Empty;
		public string SerialSuffix { get; private set; } = string.Empty;
		public int Track_Current { get; private set; }
		public int LNET_Current { get; private set; }
		public int Prog_Current { get; private set; }
		public OnOff Power { get; private set; } = OnOff.Off;

		private SerialPort port;
		private Thread reader;
		private string device;
		/// <summary>The last report, so that one which repeats the report just before it is dropped.</summary>
		private string previous;

		private CommandStation()
		{
		}

		public bool IsDemo { get { return port == null || !port.IsOpen; } }

		/// <summary>Brackets every change of a settings model; changes made while parsing a report are the station's own.</summary>
		public static void PropertyChange(bool changing)
		{
			changeDepth += changing ? 1 : -1;
			if (!changing && changeDepth == 0 && !parsing && SettingsChanged != null)
				SettingsChanged();
		}

		/// <summary>Waits, keeping the window responsive, so the station's answers arrive in between.</summary>
		public static void Delay(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>Logs a line; from another thread it goes to the main window's thread without waiting for it.</summary>
		public void Log(string log)
		{
			if (SolriRo != null && SolriRo.InvokeRequired)
				Dispatch(() => { if (Logging != null) Logging(log); });
			else if (Logging != null)
				Logging(log);
		}

		/// <summary>Writes one command line; returns false when no station is connected or the write failed.</summary>
		public bool WriteCOMPort(string line, string tag)
		{
			Log(tag + " " + line);
			if (IsDemo)
				return false;
			try
			{
				lock (port)
					port.Write(line + "\r");
				return true;
			}
			catch (Exception ex)
			{
				Log("[ERR] " + ex.Message);
				return false;
			}
		}

		/// <summary>Asks the station for its feedback configuration again.</summary>
		public void FeedbackConfig()
		{
			WriteCOMPort(CommandSet + "Q:C:S88", "[DEM]");
		}

		public void Connect(string portName)
		{
			Disconnect();
			SerialPort sp = new SerialPort(portName, 115200) { NewLine = "\n", ReadTimeout = 200, DtrEnable = true, RtsEnable = true };
			sp.Open();
			port = sp;
			ConnectVia = portName;
			device = Program.SolriRo + "-" + portName;
			previous = null;
			reader = new Thread(ReadLines) { IsBackground = true, Name = "station reader" };
			reader.Start(sp);
			Log("[USB] connected to " + portName);
			Dispatch(() => { if (USBConnected != null) USBConnected(device); });
		}

		public void Disconnect()
		{
			SerialPort sp = port;
			if (sp == null)
				return;
			port = null;
			try { sp.Close(); } catch (Exception) { }
			if (reader != null && reader != Thread.CurrentThread)
				reader.Join(1000);
			reader = null;
			ConnectVia = "Demo";
			Log("[USB] disconnected from " + sp.PortName);
			Dispatch(() => { if (USBDisconnected != null) USBDisconnected(device); });
		}

		private void ReadLines(object state)
		{
			SerialPort sp = (SerialPort)state;
			while (port == sp)
			{
				string line;
				try
				{
					line = sp.ReadLine().Trim('\r', '\n', '\0');
				}
				catch (TimeoutException)
				{
					continue;
				}
				catch (Exception)
				{
					if (port == sp)
						Dispatch(Disconnect);
					return;
				}
				if (line.Length != 0)
					Dispatch(() => Receive(line));
			}
		}

		/// <summary>Runs on the main window's thread when there is one, so the forms can follow the station directly.</summary>
		private void Dispatch(Action action)
		{
			Form main = SolriRo;
			if (main != null && main.IsHandleCreated && !main.IsDisposed)
			{
				try { main.BeginInvoke(action); return; }
				catch (InvalidOperationException) { }
			}
			action();
		}

		private static readonly Regex report = new Regex(@"^\[(\w+)\]\s*(.*)$");

		/// <summary>Logs an incoming line, raises Parse and turns a station report into events and models.</summary>
		public void Receive(string line)
		{
			Log(line);
			if (Parse != null)
				Parse(line);
			Match m = report.Match(line);
			if (!m.Success)
				return;
			parsing = true;
			try
			{
				Interpret(m.Groups[1].Value, m.Groups[2].Value);
			}
			finally
			{
				parsing = false;
			}
		}

		/// <summary>True when the report differs from the one just before it, or repeated reports count.</summary>
		private bool Changed(string key, string value)
		{
			bool changed = NoPrevCheck || previous != key + " " + value;
			previous = key + " " + value;
			return changed;
		}

		private void Interpret(string sender, string body)
		{
			Match m;
			if ((m = Regex.Match(body, @"^P:(ON|OFF)")).Success)
			{
				Power = m.Groups[1].Value == "ON" ? OnOff.On : OnOff.Off;
				if (Changed("P", m.Groups[1].Value) && PowerChanged != null)
					PowerChanged(sender, Power);
			}
			else if ((m = Regex.Match(body, @"^E:(ON|OFF)")).Success)
			{
				if (Changed("E", m.Groups[1].Value) && EmergencyChanged != null)
					EmergencyChanged(sender, m.Groups[1].Value == "ON" ? OnOff.On : OnOff.Off);
			}
			else if ((m = Regex.Match(body, @"^T:\s*(\d+)\s+A\s+(\d+)")).Success)
			{
				if (Changed("T" + m.Groups[1].Value, "A" + m.Groups[2].Value) && AspectChanged != null)
					AspectChanged(sender, int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
			}
			else if ((m = Regex.Match(body, @"^T:\s*(\d+)\s+([/|])([*/|])")).Success)
			{
				if (Changed("T" + m.Groups[1].Value, m.Groups[2].Value + m.Groups[3].Value) && TurnoutChanged != null)
					TurnoutChanged(sender, int.Parse(m.Groups[1].Value),
						m.Groups[2].Value == "/" ? ThrownClosed.Thrown : ThrownClosed.Closed,
						m.Groups[3].Value == "*" ? OnOff.On : OnOff.Off);
			}
			else if ((m = Regex.Match(body, @"^F:\s*(\d+):([01])(?:\s+(\w+)\s+(\d+)\s+(\S))?")).Success)
			{
				ContactSet.BUS_t bus = ContactSet.BUS_t.none;
				if (m.Groups[3].Success)
					Enum.TryParse(m.Groups[3].Value, out bus);
				if (Changed("F" + m.Groups[1].Value, m.Groups[2].Value + m.Groups[4].Value) && FeedbackChanged != null)
					FeedbackChanged(sender, int.Parse(m.Groups[1].Value), m.Groups[2].Value == "1" ? OnOff.On : OnOff.Off, bus,
						m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 0, m.Groups[5].Success ? m.Groups[5].Value[0] : ' ');
			}
			else if ((m = Regex.Match(body, @"^S:\s*(\d+)")).Success)
			{
				if (ShortChanged != null)
					ShortChanged(sender, int.Parse(m.Groups[1].Value));
			}
			else if ((m = Regex.Match(body, @"^V:\s*(\S+)\s*(\S*)\s*(\S*)")).Success)
			{
				Version = m.Groups[1].Value;
				if (SerialNumber != m.Groups[2].Value)
				{
					SerialNumber = m.Groups[2].Value;
					if (SerialNumberChanged != null) SerialNumberChanged(SerialNumber);
				}
				if (SerialSuffix != m.Groups[3].Value)
				{
					SerialSuffix = m.Groups[3].Value;
					if (SerialSuffixChanged != null) SerialSuffixChanged(SerialSuffix);
				}
			}
			else if ((m = Regex.Match(body, @"^I:\s*(\d+)\s+(\d+)\s+(\d+)")).Success)
			{
				Track_Current = int.Parse(m.Groups[1].Value);
				LNET_Current = int.Parse(m.Groups[2].Value);
				Prog_Current = int.Parse(m.Groups[3].Value);
			}
			else if ((m = Regex.Match(body, @"^C:S88 CB (\d+) CC (\d+) RO ([01]) RD (\d+)")).Success)
			{
				ext88.S88FirstContact = int.Parse(m.Groups[1].Value);
				ext88.S88ContactCount = decimal.Parse(m.Groups[2].Value);
				ext88.S88ReportAfterPowerOn = m.Groups[3].Value == "1";
				ext88.S88ReportDelay = int.Parse(m.Groups[4].Value) * 10;
				if (ModuleConfigRead != null)
					ModuleConfigRead();
			}
			else if ((m = Regex.Match(body, @"^C:IN\s+(\d+)((?:\s+(?:A|ON|OFF|INV|SW)\s+\d+)*)")).Success)
			{
				S16_Input input = s16.Inputs[int.Parse(m.Groups[1].Value)];
				foreach (Match pair in Regex.Matches(m.Groups[2].Value, @"(A|ON|OFF|INV|SW)\s+(\d+)"))
				{
					int value = int.Parse(pair.Groups[2].Value);
					switch (pair.Groups[1].Value)
					{
						case "A": input.Address = value; break;
						case "ON": input.OnDelay = value; break;
						case "OFF": input.OffDelay = value; break;
						case "INV": input.Invert = value == 1; break;
						default: input.SendWhat = value; break;
					}
				}
			}
			else if ((m = Regex.Match(body, @"^A:\s*(\d+) S (\d+) D (\d+) F (\d+)")).Success)
			{
				int address = int.Parse(m.Groups[1].Value);
				Loco loco;
				if (!Locos.TryGetValue(address, out loco))
					Locos[address] = loco = new Loco() { Address = address };
				loco.Speed = int.Parse(m.Groups[2].Value);
				loco.Direction = m.Groups[3].Value == "0" ? Direction.Forward : Direction.Reverse;
				bool[] functions = Functions(m.Groups[4].Value, loco.Functions.Length);
				if (!System.Linq.Enumerable.SequenceEqual(functions, loco.Functions))
					loco.Functions = functions;
			}
			else if ((m = Regex.Match(body, @"^C:DCC AS (\d+):([0-3])")).Success)
			{
				int address = int.Parse(m.Groups[1].Value);
				cmd.AddressSteps.RemoveAll(s => s.Address == address);
				cmd.AddressSteps.Add(new AddressStep() { Address = address, Steps = new[] { "Auto steps", "14 steps", "28 steps", "128 steps" }[int.Parse(m.Groups[2].Value)] });
			}
			else if ((m = Regex.Match(body, @"^C:CMD SLOT (\d+) S (\d+) D (\d+) F (\d+)")).Success)
			{
				LocoSlot slot = new LocoSlot() { Address = int.Parse(m.Groups[1].Value), Speed = int.Parse(m.Groups[2].Value) };
				slot.Direction = m.Groups[3].Value == "0" ? Direction.Forward : Direction.Reverse;
				slot.Functions = Functions(m.Groups[4].Value, slot.Functions.Length);
				cmd.ActualSlots.RemoveAll(s => s.Address == slot.Address);
				cmd.ActualSlots.Add(slot);
			}
		}

		/// <summary>The functions of a decimal mask as the station reports it: bit k is Fk.</summary>
		private static bool[] Functions(string mask, int count)
		{
			ulong bits = ulong.Parse(mask);
			bool[] functions = new bool[count];
			for (int f = 0; f < count; f++)
				functions[f] = ((bits >> f) & 1) != 0;
			return functions;
		}
	}
}
