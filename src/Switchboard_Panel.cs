/*
 * A user control that drives sixteen turnout button panels covering a block of consecutive
 * accessory addresses, starting at the value in turnoutAddress, together with GO and Stop power
 * radio buttons. When the start address changes, the current block's layout is saved as XML to
 * Program.ModuleKey under "Control/SwitchConfigs/<address>". Any XML saved for the new address is
 * then loaded, or the sixteen panels are reset, and a query for the block goes to
 * CommandStation.Instance. Power reports from CommandStation.Instance.PowerChanged choose which
 * radio button is checked, and clicks send P:ON, P:OFF or E:ON. The constructor subscribes to
 * PowerChanged and to each panel's ConfigSaved, and Close removes the PowerChanged subscription,
 * so owners call Close before discarding the control.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Xml.Serialization;
using System.Resources;
using System.Globalization;
using System.IO;
#endregion

namespace SolriRo
{ 
    public partial class Switchboard_Panel : UserControl
    {
    #region Properties

        /// <summary>
        /// Its range is 1 to 2033 and its arrows step by 16, so the highest block is 2033 to 2048
        /// (2033 + 15).
        /// </summary>
        public NumericUpDown turnoutAddress;
        /// <summary>
        /// The getter truncates the decimal value to int. A value set outside 1..2033 makes
        /// NumericUpDown throw, and a changed value raises ValueChanged, which reloads the panels.
        /// </summary>
        public int TurnoutAddress
        {
            get
            {
                return (int)turnoutAddress.Value;
            }
            set
            {
                turnoutAddress.Value = value;
            }
        }

        /// <summary>
        /// NumericUpDown raises no ValueChanged when the value is unchanged, so the handler is
        /// called directly in that case. Because PrevTurnout already matches, that call skips the
        /// reload but still re-sends the query and refreshes the window title.
        /// </summary>
        public void SetTurnoutAddress(int address)
        {
            if (turnoutAddress.Value != address)
                turnoutAddress.Value = address;
            else
            {
                turnoutAddress.Value = address;
                turnoutAddress_ValueChanged(turnoutAddress, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Holds the address whose layout is currently shown, or -1 when none is, so the first load
        /// never saves over a stored entry.
        /// </summary>
        public int PrevTurnout { get; set; }

        public SwitchboardPanelConfig PanelConfig
        {
            get { return _config; }
        }

        /// <summary>
        /// The getter copies the start address and all sixteen panel configurations into _config
        /// before serializing. The setter is the only way a stored layout is pushed back into the
        /// panels.
        /// </summary>
        public string Config
        {
            get
            {
                _config.TurnoutAddress = TurnoutAddress;

                _config.SwitchPanels[0] = turnoutButtons_0.Config;
                _config.SwitchPanels[1] = turnoutButtons_1.Config;
                _config.SwitchPanels[2] = turnoutButtons_2.Config;
                _config.SwitchPanels[3] = turnoutButtons_3.Config;
                _config.SwitchPanels[4] = turnoutButtons_4.Config;
                _config.SwitchPanels[5] = turnoutButtons_5.Config;
                _config.SwitchPanels[6] = turnoutButtons_6.Config;
                _config.SwitchPanels[7] = turnoutButtons_7.Config;
                _config.SwitchPanels[8] = turnoutButtons_8.Config;
                _config.SwitchPanels[9] = turnoutButtons_9.Config;
                _config.SwitchPanels[10] = turnoutButtons_10.Config;
                _config.SwitchPanels[11] = turnoutButtons_11.Config;
                _config.SwitchPanels[12] = turnoutButtons_12.Config;
                _config.SwitchPanels[13] = turnoutButtons_13.Config;
                _config.SwitchPanels[14] = turnoutButtons_14.Config;
                _config.SwitchPanels[15] = turnoutButtons_15.Config;

                // Any serialization failure is swallowed and an empty string is returned, and
                // callers store that string as it is.
                string xml = string.Empty;
                try
                {
                    MemoryStream stream = new MemoryStream();
                    XmlSerializer serializer = new XmlSerializer(typeof(SwitchboardPanelConfig));
                    serializer.Serialize(stream, _config);
                    // The stream is rewound because the serializer leaves its position at the end,
                    // and reading from there would give an empty string.
                    stream.Seek(0, System.IO.SeekOrigin.Begin);

                    StreamReader reader = new System.IO.StreamReader(stream);
                    xml = reader.ReadToEnd();
                    reader.Close();
                    stream.Close();
                }
                catch (Exception)
                {
                }
                return xml;
            }
            set
            {
                // An empty string is ignored, which is how turnoutAddress_ValueChanged keeps its
                // default reset when nothing was stored.
                if (string.IsNullOrEmpty(value))
                    return;

                try
                {
                    MemoryStream ms = new MemoryStream(value.Length * 2);
                    StreamWriter sw = new StreamWriter(ms);
                    sw.WriteLine(value);
                    sw.Flush();
                    // The stream is rewound so the serializer reads from the first character that
                    // was written.
                    ms.Seek(0, SeekOrigin.Begin);
                    XmlSerializer ser = new XmlSerializer(typeof(SwitchboardPanelConfig));
                    // _config is replaced before any panel is updated. If a later step throws, the
                    // catch keeps the new _config, and the panels not yet reached keep their
                    // earlier settings.
                    _config = ser.Deserialize(ms) as SwitchboardPanelConfig;
                    sw.Close();
                    ms.Close();

                    TurnoutAddress = TurnoutAddress;

                    // Slot i always belongs to turnoutButtons_i, the same order the getter writes,
                    // so the XML round-trips panel by panel.
                    turnoutButtons_0.Config = _config.SwitchPanels[0];
                    turnoutButtons_1.Config = _config.SwitchPanels[1];
                    turnoutButtons_2.Config = _config.SwitchPanels[2];
                    turnoutButtons_3.Config = _config.SwitchPanels[3];
                    turnoutButtons_4.Config = _config.SwitchPanels[4];
                    turnoutButtons_5.Config = _config.SwitchPanels[5];
                    turnoutButtons_6.Config = _config.SwitchPanels[6];
                    turnoutButtons_7.Config = _config.SwitchPanels[7];
                    turnoutButtons_8.Config = _config.SwitchPanels[8];
                    turnoutButtons_9.Config = _config.SwitchPanels[9];
                    turnoutButtons_10.Config = _config.SwitchPanels[10];
                    turnoutButtons_11.Config = _config.SwitchPanels[11];
                    turnoutButtons_12.Config = _config.SwitchPanels[12];
                    turnoutButtons_13.Config = _config.SwitchPanels[13];
                    turnoutButtons_14.Config = _config.SwitchPanels[14];
                    turnoutButtons_15.Config = _config.SwitchPanels[15];
                }
                catch (Exception)
                {
                }
            }
        }
    #endregion Properties
    
    #region Construction
        /// <summary>
        /// Looks up the localized "Text.Text" string that goes into the parent PropertyForm title.
        /// </summary>
        private ResourceManager resources = new ResourceManager(typeof(Switchboard_Panel));
        public Switchboard_Panel()
        {
            InitializeComponent();
            // Set after InitializeComponent so that any ValueChanged raised while building the
            // controls cannot count as a previous address to save.
            PrevTurnout = -1;
            this.ActiveControl = turnoutAddress;

            CommandStation.Instance.PowerChanged +=new CommandStation.PowerEventHandler(Instance_PowerChanged);
            // Only direct children are scanned. All sixteen TurnoutButtons are added straight to
            // this.Controls, so each one is subscribed.
            foreach (Control c in Controls)
                if (c is TurnoutButtons)
                    (c as TurnoutButtons).ConfigSaved += new EventHandler(TurnoutButtons_ConfigSaved);
        }

        /// <summary>
        /// The shared state that the Config getter and setter move through. Its TurnoutAddress and
        /// SwitchPanels are overwritten on every read of Config.
        /// </summary>
        SwitchboardPanelConfig _config = new SwitchboardPanelConfig();

        /// <summary>
        /// Removes the PowerChanged subscription. Dispose does not do this, so the command station
        /// singleton keeps a reference to this control until Close runs.
        /// </summary>
        public void Close()
        {
            CommandStation.Instance.PowerChanged -= new CommandStation.PowerEventHandler(Instance_PowerChanged);
        }
    #endregion Construction

    #region Handlers
        /// <summary>
        /// Sends two query commands, then blocks the UI thread for 100 ms before loading the layout
        /// for the current address. Resetting PrevTurnout forces a full reload instead of the
        /// no-change path.
        /// </summary>
        private void Switchboard_Panel_Load(object sender, EventArgs e)
        {
            CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:P", "[DEM]");
            CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:E", "[DEM]");
            Thread.Sleep(100);
            PrevTurnout = -1;

            turnoutAddress_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Setting Checked on one radio button unchecks the other in panel2 and raises
        /// CheckedChanged to update the images. Click is not raised, so no command is echoed back
        /// to the command station.
        /// </summary>
        private void Instance_PowerChanged(string sender, OnOff state)
        {
            if (state == OnOff.On)
                GO_Button.Checked = true;
            else
                Stop_Button.Checked = true;
        }

        /// <summary>
        /// Any panel reporting a save writes the whole block's XML under the current start address,
        /// not just that panel's entry.
        /// </summary>
        private void TurnoutButtons_ConfigSaved(object sender, EventArgs e)
        {
            Program.ModuleKey.SetValue("Control/SwitchConfigs/" + TurnoutAddress.ToString(), Config);
        }

        /// <summary>
        /// The guard means a click that does not leave GO checked sends nothing.
        /// </summary>
        private void GO_Button_Click(object sender, EventArgs e)
        {
            if (GO_Button.Checked)
                CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "P:ON", "[DEM]");
        }

        private void Stop_Button_Click(object sender, EventArgs e)
        {       //There are two cases to deal with here
                //Case 1. Estop is on with track power on - a DCC stop byte has been sent to all locomotives
                //Case 2: Track power is off - EStop may or May not be on, don't care
            if (Stop_Button.Checked)
            {
                if (GO_Button.Blinking) //Case 2. track power off
                    CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "P:OFF", "[DEM]");
                else                   //Case 1
                {       //software EStop on - wants to turn track power back on again
                    // Setting GO checked afterwards lights GO and clears Stop without sending
                    // P:ON, because assigning Checked in code does not raise Click.
                    CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "E:ON", "[DEM]");
                    GO_Button.Checked = true;
                }
            }
        }
        private void GO_CheckChanged(object sender, EventArgs e)
        {
            // Index 0 is the dark green image and 1 the bright green one, as keyed in powerImages.
            GO_Button.ImageIndex = GO_Button.Checked ? 1 : 0;
            GO_Button.ForeColor = GO_Button.Checked ? Color.White : Color.Silver;
        }

        private void Stop_CheckedChanged(object sender, EventArgs e)
        {
            // Index 2 is the dark red image and 3 the bright red one, as keyed in powerImages.
            Stop_Button.ImageIndex = Stop_Button.Checked ? 3 : 2;
            Stop_Button.ForeColor = Stop_Button.Checked ? Color.White : Color.Silver;
        }
        
        private void turnoutAddress_ValueChanged(object sender, EventArgs e)
        {
            // Skipped in the designer, where Program.ModuleKey and the command station must not be
            // touched.
            if (this.DesignMode)
                return;

            if (PrevTurnout != turnoutAddress.Value)
            {
                // The test is > 0 rather than != -1, so the -1 sentinel and any non-positive value
                // both skip the save.
                if (PrevTurnout > 0)  //Don't save config when there is no previous address (on startup)
                    Program.ModuleKey.SetValue("Control/SwitchConfigs/" + PrevTurnout.ToString(), Config);

                // Get any saved config for the new address
                string savedConfig = Program.ModuleKey.GetValue("Control/SwitchConfigs/" + turnoutAddress.Value.ToString(), "") as string;
                // With no stored XML, each panel is reset to consecutive addresses. For a start
                // address of 17, panel 0 gets 16 and panel 15 gets 31.
                if (string.IsNullOrEmpty(savedConfig))
                {
                    turnoutButtons_0.Turnout = turnoutAddress.Value - 1 + 0;
                    turnoutButtons_1.Turnout = turnoutAddress.Value - 1 + 1;
                    turnoutButtons_2.Turnout = turnoutAddress.Value - 1 + 2;
                    turnoutButtons_3.Turnout = turnoutAddress.Value - 1 + 3;
                    turnoutButtons_4.Turnout = turnoutAddress.Value - 1 + 4;
                    turnoutButtons_5.Turnout = turnoutAddress.Value - 1 + 5;
                    turnoutButtons_6.Turnout = turnoutAddress.Value - 1 + 6;
                    turnoutButtons_7.Turnout = turnoutAddress.Value - 1 + 7;
                    turnoutButtons_8.Turnout = turnoutAddress.Value - 1 + 8;
                    turnoutButtons_9.Turnout = turnoutAddress.Value - 1 + 9;
                    turnoutButtons_10.Turnout = turnoutAddress.Value - 1 + 10;
                    turnoutButtons_11.Turnout = turnoutAddress.Value - 1 + 11;
                    turnoutButtons_12.Turnout = turnoutAddress.Value - 1 + 12;
                    turnoutButtons_13.Turnout = turnoutAddress.Value - 1 + 13;
                    turnoutButtons_14.Turnout = turnoutAddress.Value - 1 + 14;
                    turnoutButtons_15.Turnout = turnoutAddress.Value - 1 + 15;
                    turnoutButtons_0.Aspects = null;
                    turnoutButtons_1.Aspects = null;
                    turnoutButtons_2.Aspects = null;
                    turnoutButtons_3.Aspects = null;
                    turnoutButtons_4.Aspects = null;
                    turnoutButtons_5.Aspects = null;
                    turnoutButtons_6.Aspects = null;
                    turnoutButtons_7.Aspects = null;
                    turnoutButtons_8.Aspects = null;
                    turnoutButtons_9.Aspects = null;
                    turnoutButtons_10.Aspects = null;
                    turnoutButtons_11.Aspects = null;
                    turnoutButtons_12.Aspects = null;
                    turnoutButtons_13.Aspects = null;
                    turnoutButtons_14.Aspects = null;
                    turnoutButtons_15.Aspects = null;

                    turnoutButtons_0.Mode = Modes.Turnouts;
                    turnoutButtons_1.Mode = Modes.Turnouts;
                    turnoutButtons_2.Mode = Modes.Turnouts;
                    turnoutButtons_3.Mode = Modes.Turnouts;
                    turnoutButtons_4.Mode = Modes.Turnouts;
                    turnoutButtons_5.Mode = Modes.Turnouts;
                    turnoutButtons_6.Mode = Modes.Turnouts;
                    turnoutButtons_7.Mode = Modes.Turnouts;
                    turnoutButtons_8.Mode = Modes.Turnouts;
                    turnoutButtons_9.Mode = Modes.Turnouts;
                    turnoutButtons_10.Mode = Modes.Turnouts;
                    turnoutButtons_11.Mode = Modes.Turnouts;
                    turnoutButtons_12.Mode = Modes.Turnouts;
                    turnoutButtons_13.Mode = Modes.Turnouts;
                    turnoutButtons_14.Mode = Modes.Turnouts;
                    turnoutButtons_15.Mode = Modes.Turnouts;

                    turnoutButtons_0.Aspect = 0;
                    turnoutButtons_1.Aspect = 0;
                    turnoutButtons_2.Aspect = 0;
                    turnoutButtons_3.Aspect = 0;
                    turnoutButtons_4.Aspect = 0;
                    turnoutButtons_5.Aspect = 0;
                    turnoutButtons_6.Aspect = 0;
                    turnoutButtons_7.Aspect = 0;
                    turnoutButtons_8.Aspect = 0;
                    turnoutButtons_9.Aspect = 0;
                    turnoutButtons_10.Aspect = 0;
                    turnoutButtons_11.Aspect = 0;
                    turnoutButtons_12.Aspect = 0;
                    turnoutButtons_13.Aspect = 0;
                    turnoutButtons_14.Aspect = 0;
                    turnoutButtons_15.Aspect = 0;

                    turnoutButtons_0.Config = null;
                    turnoutButtons_1.Config = null;
                    turnoutButtons_2.Config = null;
                    turnoutButtons_3.Config = null;
                    turnoutButtons_4.Config = null;
                    turnoutButtons_5.Config = null;
                    turnoutButtons_6.Config = null;
                    turnoutButtons_7.Config = null;
                    turnoutButtons_8.Config = null;
                    turnoutButtons_9.Config = null;
                    turnoutButtons_10.Config = null;
                    turnoutButtons_11.Config = null;
                    turnoutButtons_12.Config = null;
                    turnoutButtons_13.Config = null;
                    turnoutButtons_14.Config = null;
                    turnoutButtons_15.Config = null;

                }

                // Runs after the reset, so stored XML overrides the defaults. An empty string
                // leaves them in place.
                Config = savedConfig;
                
                // Set new prev
                PrevTurnout = (int)turnoutAddress.Value;

                // Wake up the TurnoutButtons
                turnoutButtons_0.Aspect = turnoutButtons_0.Aspect;
                turnoutButtons_1.Aspect = turnoutButtons_1.Aspect;
                turnoutButtons_2.Aspect = turnoutButtons_2.Aspect;
                turnoutButtons_3.Aspect = turnoutButtons_3.Aspect;
                turnoutButtons_4.Aspect = turnoutButtons_4.Aspect;
                turnoutButtons_5.Aspect = turnoutButtons_5.Aspect;
                turnoutButtons_6.Aspect = turnoutButtons_6.Aspect;
                turnoutButtons_7.Aspect = turnoutButtons_7.Aspect;
                turnoutButtons_8.Aspect = turnoutButtons_8.Aspect;
                turnoutButtons_9.Aspect = turnoutButtons_9.Aspect;
                turnoutButtons_10.Aspect = turnoutButtons_10.Aspect;
                turnoutButtons_11.Aspect = turnoutButtons_11.Aspect;
                turnoutButtons_12.Aspect = turnoutButtons_12.Aspect;
                turnoutButtons_13.Aspect = turnoutButtons_13.Aspect;
                turnoutButtons_14.Aspect = turnoutButtons_14.Aspect;
                turnoutButtons_15.Aspect = turnoutButtons_15.Aspect;
            }


            // Sent on every call, even when the address did not change. For a start address of 1
            // the command ends in "Q:T:0:17".
            CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:T:" + (turnoutAddress.Value-1).ToString() + ":" + (turnoutAddress.Value+16).ToString(), "[DEM]");

            // Walks up to the nearest PropertyForm ancestor and sets its caption to the block
            // range, for example 17 gives "...17-32". The loop stops at the first one it finds.
            Control parent = this.Parent;
            while (parent != null)
            {
                if (parent is PropertyForm)
                {
                    (parent as PropertyForm).Text = "IB 3-" + resources.GetString("Text.Text", CultureInfo.CurrentUICulture) + turnoutAddress.Value.ToString() + "-" + (turnoutAddress.Value + 15).ToString();
                    break;
                }
                parent = parent.Parent;
            }
        }

        private void turnoutAddress_KeyUp(object sender, KeyEventArgs e)
        {
            // Return re-runs the handler so a typed address is applied and the query re-sent even
            // when the value is unchanged. Marking the key handled stops further processing of the
            // key.
            if (e.KeyCode == Keys.Return)
            { // Fire the ValueChanged handler
                turnoutAddress_ValueChanged(sender, EventArgs.Empty);
                e.Handled = true;
            }
        }

    #endregion Handlers
    #region Designer
        /// <summary>
        /// Disposes the component container, which owns powerImages.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ImageList powerImages;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton Stop_Button;
        private GO_RadioButton GO_Button;
        private TurnoutButtons turnoutButtons_0;
        private TurnoutButtons turnoutButtons_1;
        private TurnoutButtons turnoutButtons_2;
        private TurnoutButtons turnoutButtons_3;
        private TurnoutButtons turnoutButtons_7;
        private TurnoutButtons turnoutButtons_6;
        private TurnoutButtons turnoutButtons_5;
        private TurnoutButtons turnoutButtons_4;
        private TurnoutButtons turnoutButtons_15;
        private TurnoutButtons turnoutButtons_14;
        private TurnoutButtons turnoutButtons_13;
        private TurnoutButtons turnoutButtons_12;
        private TurnoutButtons turnoutButtons_11;
        private TurnoutButtons turnoutButtons_10;
        private TurnoutButtons turnoutButtons_9;
        private TurnoutButtons turnoutButtons_8;
        /// <summary>
        /// Inside this class, this.Text means this label, not the control's inherited Text
        /// property.
        /// </summary>
        private Label Text;
        /// <summary>
        /// Every panel starts with Turnout 0, Aspect 0, Mode Turnouts, State Closed and Output Off.
        /// Their real addresses come from the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Switchboard_Panel));
            this.turnoutAddress = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.powerImages = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.Stop_Button = new System.Windows.Forms.RadioButton();
            this.GO_Button = new SolriRo.GO_RadioButton();
            this.Text = new System.Windows.Forms.Label();
            this.turnoutButtons_15 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_14 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_13 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_12 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_11 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_10 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_9 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_8 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_7 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_6 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_5 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_4 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_3 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_2 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_1 = new SolriRo.TurnoutButtons();
            this.turnoutButtons_0 = new SolriRo.TurnoutButtons();
            ((System.ComponentModel.ISupportInitialize)(this.turnoutAddress)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // turnoutAddress
            // 
            resources.ApplyResources(this.turnoutAddress, "turnoutAddress");
            this.turnoutAddress.Increment = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.turnoutAddress.Maximum = new decimal(new int[] {
            2033,
            0,
            0,
            0});
            this.turnoutAddress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.turnoutAddress.Name = "turnoutAddress";
            this.turnoutAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.turnoutAddress.ValueChanged += new System.EventHandler(this.turnoutAddress_ValueChanged);
            this.turnoutAddress.KeyUp += new System.Windows.Forms.KeyEventHandler(this.turnoutAddress_KeyUp);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // powerImages
            // 
            this.powerImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("powerImages.ImageStream")));
            this.powerImages.TransparentColor = System.Drawing.Color.Transparent;
            this.powerImages.Images.SetKeyName(0, "rectangle_flat_green_dark.png");
            this.powerImages.Images.SetKeyName(1, "rectangle_flat_green_bright.png");
            this.powerImages.Images.SetKeyName(2, "rectangle_flat_red_dark.png");
            this.powerImages.Images.SetKeyName(3, "rectangle_flat_red_bright.png");
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.Stop_Button);
            this.panel2.Controls.Add(this.GO_Button);
            this.panel2.Name = "panel2";
            // 
            // Stop_Button
            // 
            resources.ApplyResources(this.Stop_Button, "Stop_Button");
            this.Stop_Button.FlatAppearance.BorderSize = 0;
            this.Stop_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.Stop_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(251)))));
            this.Stop_Button.ForeColor = System.Drawing.Color.Silver;
            this.Stop_Button.ImageList = this.powerImages;
            this.Stop_Button.Name = "Stop_Button";
            this.Stop_Button.TabStop = true;
            this.Stop_Button.UseCompatibleTextRendering = true;
            this.Stop_Button.UseVisualStyleBackColor = true;
            this.Stop_Button.CheckedChanged += new System.EventHandler(this.Stop_CheckedChanged);
            this.Stop_Button.Click += new System.EventHandler(this.Stop_Button_Click);
            // 
            // GO_Button
            // 
            resources.ApplyResources(this.GO_Button, "GO_Button");
            this.GO_Button.FlatAppearance.BorderSize = 0;
            this.GO_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.GO_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(251)))));
            this.GO_Button.ForeColor = System.Drawing.Color.Silver;
            this.GO_Button.ImageList = this.powerImages;
            this.GO_Button.Name = "GO_Button";
            this.GO_Button.TabStop = true;
            this.GO_Button.UseCompatibleTextRendering = true;
            this.GO_Button.UseVisualStyleBackColor = true;
            this.GO_Button.CheckedChanged += new System.EventHandler(this.GO_CheckChanged);
            this.GO_Button.Click += new System.EventHandler(this.GO_Button_Click);
            // 
            // Text
            // 
            resources.ApplyResources(this.Text, "Text");
            this.Text.Name = "Text";
            // 
            // turnoutButtons_15
            // 
            resources.ApplyResources(this.turnoutButtons_15, "turnoutButtons_15");
            this.turnoutButtons_15.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_15.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_15.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_15.Name = "turnoutButtons_15";
            this.turnoutButtons_15.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_15.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_15.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_14
            // 
            resources.ApplyResources(this.turnoutButtons_14, "turnoutButtons_14");
            this.turnoutButtons_14.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_14.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_14.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_14.Name = "turnoutButtons_14";
            this.turnoutButtons_14.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_14.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_14.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_13
            // 
            resources.ApplyResources(this.turnoutButtons_13, "turnoutButtons_13");
            this.turnoutButtons_13.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_13.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_13.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_13.Name = "turnoutButtons_13";
            this.turnoutButtons_13.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_13.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_13.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_12
            // 
            resources.ApplyResources(this.turnoutButtons_12, "turnoutButtons_12");
            this.turnoutButtons_12.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_12.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_12.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_12.Name = "turnoutButtons_12";
            this.turnoutButtons_12.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_12.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_12.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_11
            // 
            resources.ApplyResources(this.turnoutButtons_11, "turnoutButtons_11");
            this.turnoutButtons_11.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_11.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_11.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_11.Name = "turnoutButtons_11";
            this.turnoutButtons_11.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_11.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_11.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_10
            // 
            resources.ApplyResources(this.turnoutButtons_10, "turnoutButtons_10");
            this.turnoutButtons_10.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_10.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_10.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_10.Name = "turnoutButtons_10";
            this.turnoutButtons_10.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_10.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_10.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_9
            // 
            resources.ApplyResources(this.turnoutButtons_9, "turnoutButtons_9");
            this.turnoutButtons_9.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_9.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_9.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_9.Name = "turnoutButtons_9";
            this.turnoutButtons_9.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_9.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_9.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_8
            // 
            resources.ApplyResources(this.turnoutButtons_8, "turnoutButtons_8");
            this.turnoutButtons_8.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_8.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_8.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_8.Name = "turnoutButtons_8";
            this.turnoutButtons_8.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_8.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_8.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_7
            // 
            resources.ApplyResources(this.turnoutButtons_7, "turnoutButtons_7");
            this.turnoutButtons_7.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_7.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_7.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_7.Name = "turnoutButtons_7";
            this.turnoutButtons_7.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_7.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_7.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_6
            // 
            resources.ApplyResources(this.turnoutButtons_6, "turnoutButtons_6");
            this.turnoutButtons_6.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_6.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_6.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_6.Name = "turnoutButtons_6";
            this.turnoutButtons_6.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_6.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_6.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_5
            // 
            resources.ApplyResources(this.turnoutButtons_5, "turnoutButtons_5");
            this.turnoutButtons_5.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_5.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_5.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_5.Name = "turnoutButtons_5";
            this.turnoutButtons_5.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_5.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_5.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_4
            // 
            resources.ApplyResources(this.turnoutButtons_4, "turnoutButtons_4");
            this.turnoutButtons_4.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_4.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_4.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_4.Name = "turnoutButtons_4";
            this.turnoutButtons_4.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_4.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_4.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_3
            // 
            resources.ApplyResources(this.turnoutButtons_3, "turnoutButtons_3");
            this.turnoutButtons_3.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_3.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_3.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_3.Name = "turnoutButtons_3";
            this.turnoutButtons_3.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_3.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_3.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_2
            // 
            resources.ApplyResources(this.turnoutButtons_2, "turnoutButtons_2");
            this.turnoutButtons_2.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_2.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_2.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_2.Name = "turnoutButtons_2";
            this.turnoutButtons_2.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_2.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_2.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_1
            // 
            resources.ApplyResources(this.turnoutButtons_1, "turnoutButtons_1");
            this.turnoutButtons_1.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_1.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_1.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_1.Name = "turnoutButtons_1";
            this.turnoutButtons_1.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_1.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_1.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // turnoutButtons_0
            // 
            resources.ApplyResources(this.turnoutButtons_0, "turnoutButtons_0");
            this.turnoutButtons_0.Aspect = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.turnoutButtons_0.BackColor = System.Drawing.Color.Transparent;
            this.turnoutButtons_0.Mode = SolriRo.Modes.Turnouts;
            this.turnoutButtons_0.Name = "turnoutButtons_0";
            this.turnoutButtons_0.Output = SolriRo.OnOff.Off;
            this.turnoutButtons_0.State = SolriRo.ThrownClosed.Closed;
            this.turnoutButtons_0.Turnout = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.Text);
            this.Controls.Add(this.turnoutButtons_15);
            this.Controls.Add(this.turnoutButtons_14);
            this.Controls.Add(this.turnoutButtons_13);
            this.Controls.Add(this.turnoutButtons_12);
            this.Controls.Add(this.turnoutButtons_11);
            this.Controls.Add(this.turnoutButtons_10);
            this.Controls.Add(this.turnoutButtons_9);
            this.Controls.Add(this.turnoutButtons_8);
            this.Controls.Add(this.turnoutButtons_7);
            this.Controls.Add(this.turnoutButtons_6);
            this.Controls.Add(this.turnoutButtons_5);
            this.Controls.Add(this.turnoutButtons_4);
            this.Controls.Add(this.turnoutButtons_3);
            this.Controls.Add(this.turnoutButtons_2);
            this.Controls.Add(this.turnoutButtons_1);
            this.Controls.Add(this.turnoutButtons_0);
            this.Controls.Add(this.turnoutAddress);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.panel2);
            this.ForeColor = System.Drawing.Color.RoyalBlue;
            this.Name = "Switchboard_Panel";
            this.Tag = "Switch Turnouts: ";
            this.Load += new System.EventHandler(this.Switchboard_Panel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.turnoutAddress)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    #endregion Designer
    }

    /// <summary>
    ///   A switchboard's configuration: its first turnout and its sixteen buttons, kept as XML
    /// </summary>
    [Serializable]
    public class SwitchboardPanelConfig
    {
        /// <summary>
        /// Copied from the control by the Config getter each time the XML is produced.
        /// </summary>
        public int TurnoutAddress { get; set; }
        /// <summary>
        /// Holds one entry per panel, with index i belonging to turnoutButtons_i. Both Config
        /// accessors index slots 0 to 15 directly.
        /// </summary>
        public ButtonPanelConfig[] SwitchPanels { get; set; } = new ButtonPanelConfig[16];
    }
}
