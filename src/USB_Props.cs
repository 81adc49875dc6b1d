/*
 * The connection page: picks the serial port of the station, connects and disconnects, shows the
 * station's version and serial number, sends a firmware file to the station and resets the
 * station to its factory settings.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace SolriRo
{
	public class USB_Props : PropertyForm
	{
		private ComboBox Port_Box;
		private Button Connect_Button;
		private Button Disconnect_Button;
		private Label Port_Label;
		private Label Version_Label;
		private Label Serial_Label;
		private Label Firmware_Label;
		private TextBox Firmware_Box;
		private Button Firmware_Browse;
		private Button Update_Button;
		private Button Reset_Button;
		private OpenFileDialog Firmware_Dialog;
		/// <summary>
		/// Holds the body of the last station line that began with "U:P:C " or "Y:R ".
		/// UpdateFirmware and FactoryReset clear it before sending, so Confirmed only sees an
		/// answer that came after their own command.
		/// </summary>
		private string confirmation;

		/// <summary>
		/// Set by the constructor, so it refers to the most recently built page.
		/// </summary>
		public static USB_Props Instance { get; private set; }

		public USB_Props()
		{
			InitializeComponent();
			Instance = this;
			// Fills the list with the machine's serial port names. The saved port is preferred,
			// then the first listed port, then an empty string when there are no ports.
			Port_Box.Items.AddRange(SerialPort.GetPortNames());
			Port_Box.Text = Program.ModuleKey.GetValue("USB/Port", Port_Box.Items.Count > 0 ? Port_Box.Items[0] : "") as string;
			Firmware_Box.Text = Program.ModuleKey.GetValue("USB/Firmware", "") as string;
			// These handlers can run on the connection's thread. Instance_Parse therefore reaches
			// the controls only through BeginInvoke.
			CommandStation.Instance.Parse += Instance_Parse;
			CommandStation.Instance.USBConnected += device => ShowState();
			CommandStation.Instance.USBDisconnected += device => ShowState();
			ShowState();
		}

		public override void LoadFromModule()
		{
			// The query is prefixed with the current CommandSet. Its reply goes through
			// Instance_Parse, which then refreshes the labels with ShowState.
			CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:V", "[DEM]");
		}

		/// <summary>Sends the firmware file to the station; true when the station confirmed it.</summary>
		public bool UpdateFirmware(bool force)
		{
			// Runs the whole method on the UI thread, because it reads Firmware_Box and may show a
			// message box. Invoke hands the bool back to the calling thread.
			if (InvokeRequired)
				return (bool)Invoke(new Func<bool>(() => UpdateFirmware(force)));
			string file = Firmware_Box.Text;
			// A missing file is logged and nothing is sent to the station.
			if (!File.Exists(file))
			{
				CommandStation.Instance.Log("[USB] no firmware file: " + file);
				return false;
			}
			// With force set, the question is skipped. Otherwise anything other than Yes ends the
			// update before any data goes out.
			if (!force && MessageBox.Show(this, "Update the station's firmware from " + file + "?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;
			byte[] data = File.ReadAllBytes(file);
			confirmation = null;
			CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "U:P:O:FW:" + Path.GetFileName(file) + " " + data.Length, "[DEM]");
			// Sends the file as 32-byte pieces written as hex with no dashes. For example, a
			// 70-byte file is sent at offsets 0, 32 and 64, and the last line carries 6 bytes,
			// which is 12 hex digits. An empty file sends only the header and the closing line.
			for (int start = 0; start < data.Length; start += 32)
				CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "U:P:D [" +
					BitConverter.ToString(data, start, Math.Min(32, data.Length - start)).Replace("-", "") + "]", "[DEM]");
			CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "U:P:C", "[DEM]");
			return Confirmed("U:P:C OK");
		}

		/// <summary>Resets the station to its factory settings and reloads the pages; true when the station confirmed it.</summary>
		public bool FactoryReset(bool force)
		{
			if (InvokeRequired)
				return (bool)Invoke(new Func<bool>(() => FactoryReset(force)));
			if (!force && MessageBox.Show(this, "Reset the station to its factory settings?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;
			confirmation = null;
			CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Y:R", "[DEM]");
			// Only after the station confirms does every open PropertyForm, this page included,
			// reload its values from the station.
			if (!Confirmed("Y:R OK"))
				return false;
			foreach (Form form in Application.OpenForms)
				if (form is PropertyForm)
					((PropertyForm)form).LoadFromModule();
			return true;
		}

		/// <summary>Waits up to five seconds for the station's answer that starts with expected.</summary>
		private bool Confirmed(string expected)
		{
			// Polls every 100 ms, up to 50 times, and stops as soon as an answer arrives. In demo
			// mode it does not wait and judges whatever confirmation already holds.
			for (int i = 0; i < 50 && confirmation == null && !CommandStation.Instance.IsDemo; i++)
				CommandStation.Delay(100);
			return confirmation != null && confirmation.StartsWith(expected);
		}

		private void Instance_Parse(string incoming)
		{
			// Lines look like a bracketed tag, then "] ", then the body. For example, "[CS0] U:P:C
			// OK" gives the body "U:P:C OK". body > 0 needs at least one character before "] ".
			int body = incoming.IndexOf("] ");
			if (body > 0 && (incoming.Substring(body + 2).StartsWith("U:P:C ") || incoming.Substring(body + 2).StartsWith("Y:R ")))
				confirmation = incoming.Substring(body + 2);
			// Without a window handle, BeginInvoke would throw, so lines that arrive before the
			// page is shown do not redraw it.
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(ShowState));
		}

		private void ShowState()
		{
			// Anything other than demo mode counts as connected. That decides which buttons work.
			bool connected = !CommandStation.Instance.IsDemo;
			Connect_Button.Enabled = !connected;
			Disconnect_Button.Enabled = connected;
			Update_Button.Enabled = Reset_Button.Enabled = connected;
			Version_Label.Text = "Version: " + CommandStation.Instance.Version;
			Serial_Label.Text = "Serial number: " + CommandStation.Instance.SerialNumber + " " + CommandStation.Instance.SerialSuffix;
		}

		private void Connect_Button_Click(object sender, EventArgs e)
		{
			try
			{
				// If Connect throws, the port is not saved and no version query is sent. ShowState
				// still runs afterwards either way.
				CommandStation.Instance.Connect(Port_Box.Text);
				Program.ModuleKey.SetValue("USB/Port", Port_Box.Text);
				LoadFromModule();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Cannot connect to " + Port_Box.Text + "\n\n" + ex.Message, Text);
			}
			ShowState();
		}

		private void Disconnect_Button_Click(object sender, EventArgs e)
		{
			CommandStation.Instance.Disconnect();
			ShowState();
		}

		private void Firmware_Browse_Click(object sender, EventArgs e)
		{
			if (Firmware_Dialog.ShowDialog(this) == DialogResult.OK)
				Firmware_Box.Text = Firmware_Dialog.FileName;
		}

		private void Firmware_Box_TextChanged(object sender, EventArgs e)
		{
			// Every edit is saved at once, including partial paths typed by hand.
			Program.ModuleKey.SetValue("USB/Firmware", Firmware_Box.Text);
		}

		private void Update_Button_Click(object sender, EventArgs e)
		{
			// A false result covers a declined question, a missing file and a missing or negative
			// answer alike.
			MessageBox.Show(this, UpdateFirmware(false) ? "The station took the new firmware." : "The firmware was not updated.", Text);
		}

		private void Reset_Button_Click(object sender, EventArgs e)
		{
			MessageBox.Show(this, FactoryReset(false) ? "The station was reset." : "The station was not reset.", Text);
		}

		/// <summary>
		/// The controls and names arrays are matched by position. Each control takes its resources
		/// and Name from the entry at the same index, so both arrays must stay aligned.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(USB_Props));
			Port_Label = new Label();
			Port_Box = new ComboBox();
			Connect_Button = new Button();
			Disconnect_Button = new Button();
			Version_Label = new Label();
			Serial_Label = new Label();
			Firmware_Label = new Label();
			Firmware_Box = new TextBox();
			Firmware_Browse = new Button();
			Update_Button = new Button();
			Reset_Button = new Button();
			Firmware_Dialog = new OpenFileDialog();
			MainGroup.SuspendLayout();
			SuspendLayout();
			Control[] controls = { Port_Label, Port_Box, Connect_Button, Disconnect_Button, Version_Label, Serial_Label,
				Firmware_Label, Firmware_Box, Firmware_Browse, Update_Button, Reset_Button };
			string[] names = { "Port_Label", "Port_Box", "Connect_Button", "Disconnect_Button", "Version_Label", "Serial_Label",
				"Firmware_Label", "Firmware_Box", "Firmware_Browse", "Update_Button", "Reset_Button" };
			for (int i = 0; i < controls.Length; i++)
			{
				resources.ApplyResources(controls[i], names[i]);
				controls[i].Name = names[i];
				MainGroup.Controls.Add(controls[i]);
			}
			resources.ApplyResources(MainGroup, "MainGroup");
			Connect_Button.Click += Connect_Button_Click;
			Disconnect_Button.Click += Disconnect_Button_Click;
			Firmware_Browse.Click += Firmware_Browse_Click;
			Firmware_Box.TextChanged += Firmware_Box_TextChanged;
			Update_Button.Click += Update_Button_Click;
			Reset_Button.Click += Reset_Button_Click;
			resources.ApplyResources(Firmware_Dialog, "Firmware_Dialog");
			resources.ApplyResources(this, "$this");
			HasApplyButton = false;
			Name = "USB_Props";
			MainGroup.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
