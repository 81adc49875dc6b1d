using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolriRo
{
    /// <summary>
    /// Drives the loco at locoAddress: the SpeedSlider sets its speed (middle button emergency stop,
    /// right button direction change), the buttons switch its functions. The panel follows the
    /// station's reports for that loco (CommandStation.Instance.Locos).
    /// </summary>
    public class Drive_Panel : UserControl
    {
        public NumericUpDown locoAddress;
        private Label Address_Label;
        private Label Direction_Label;
        private Label Speed_Label;
        private SpeedSlider speedSlider;
        private FlowLayoutPanel Functions_Panel;
        /// <summary>
        /// Holds 29 buttons, F0 to F28. ShowLoco reads loco.Functions by the same index, so that
        /// array needs at least 29 entries.
        /// </summary>
        private CheckBox[] functions = new CheckBox[29];

        private Loco loco;
        private Direction direction = Direction.Forward;
        /// <summary>
        /// True while ShowLoco copies the loco into the controls, so that their change handlers
        /// send nothing.
        /// </summary>
        private bool updating;

        private System.ComponentModel.IContainer components = null;

        public Drive_Panel()
        {
            InitializeComponent();
            locoAddress.ValueChanged += LocoAddress_ValueChanged;
            speedSlider.ValueChanged += SpeedSlider_ValueChanged;
            speedSlider.EmergencyStop += SpeedSlider_EmergencyStop;
            speedSlider.DirectionChange += SpeedSlider_DirectionChange;
            // The handlers are attached only after InitializeComponent. Its setup of the address
            // limits therefore sends no query, and the function buttons now exist.
            foreach (CheckBox function in functions)
                function.CheckedChanged += Function_CheckedChanged;
        }

        public int LocoAddress
        {
            get
            {
                return (int)locoAddress.Value;
            }

            set
            {
                // Raises ValueChanged only when the value differs, which then follows that loco
                // and queries the station. A value outside 1 to 9999 throws.
                locoAddress.Value = value;
            }
        }

        /// <summary>Stops following the loco's reports.</summary>
        public void Close()
        {
            Follow(null);
        }

        private void LocoAddress_ValueChanged(object sender, EventArgs e)
        {
            Loco next;
            // An address the station has not reported yet gets a new Loco, which a later report
            // fills in.
            if (!CommandStation.Instance.Locos.TryGetValue(LocoAddress, out next))
                CommandStation.Instance.Locos[LocoAddress] = next = new Loco() { Address = LocoAddress };
            // Follow runs before ShowLoco, which needs loco to be set.
            Follow(next);
            ShowLoco();
            // Ask the station for the loco's state; its report updates the loco
            CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:A:" + LocoAddress, "[DEM]");
        }

        private void Follow(Loco next)
        {
            // Unsubscribing the previous loco first means that only one loco's changes redraw the
            // panel.
            if (loco != null)
                loco.PropertyChanged -= Loco_PropertyChanged;
            loco = next;
            if (loco != null)
                loco.PropertyChanged += Loco_PropertyChanged;
        }

        private void Loco_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ShowLoco();
        }

        /// <summary>Shows the loco's speed, direction and functions without sending them back.</summary>
        private void ShowLoco()
        {
            updating = true;
            // Setting the slider raises SpeedSlider_ValueChanged, which only updates the label
            // here because updating is true.
            speedSlider.Value = loco.Speed;
            direction = loco.Direction;
            for (int f = 0; f < functions.Length; f++)
                functions[f].Checked = loco.Functions[f];
            updating = false;
            ShowState();
        }

        private void ShowState()
        {
            Speed_Label.Text = "Speed " + speedSlider.Value;
            Direction_Label.Text = direction.ToString();
        }

        private void Send(string command)
        {
            CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "A:" + LocoAddress + " " + command, "[DEM]");
        }

        private void SpeedSlider_ValueChanged(object sender, EventArgs e)
        {
            ShowState();
            // Only a move made by the user sends the speed. For example, sliding to 40 on address
            // 3 sends CommandSet + "A:3 S 40".
            if (!updating)
                Send("S " + speedSlider.Value);
        }

        private void SpeedSlider_EmergencyStop(object sender, EventArgs e)
        {
            // The slider is zeroed with updating set, so the one "S 0" sent is the explicit one
            // below.
            updating = true;
            speedSlider.Value = 0;
            updating = false;
            Send("S 0");
        }

        private void SpeedSlider_DirectionChange(object sender, EventArgs e)
        {
            // The direction is flipped locally and sent as its enum number, 0 for forward and 1
            // for reverse. A later report from the station overwrites it through ShowLoco.
            direction = direction == Direction.Forward ? Direction.Reverse : Direction.Forward;
            ShowState();
            Send("D " + (int)direction);
        }

        private void Function_CheckedChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            // Every button change sends the whole mask, with bit f for Ff. F0 and F3 on give 1 + 8
            // = 9, sent as "F 9", the decimal form that CommandStation's Functions decodes.
            ulong mask = 0;
            for (int f = 0; f < functions.Length; f++)
                if (functions[f].Checked)
                    mask |= 1UL << f;
            Send("F " + mask);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Drive_Panel));
            this.Address_Label = new System.Windows.Forms.Label();
            this.locoAddress = new System.Windows.Forms.NumericUpDown();
            this.Direction_Label = new System.Windows.Forms.Label();
            this.Speed_Label = new System.Windows.Forms.Label();
            this.speedSlider = new SolriRo.SpeedSlider();
            this.Functions_Panel = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.locoAddress)).BeginInit();
            this.Functions_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Address_Label
            // 
            resources.ApplyResources(this.Address_Label, "Address_Label");
            this.Address_Label.Name = "Address_Label";
            // 
            // locoAddress
            // 
            resources.ApplyResources(this.locoAddress, "locoAddress");
            this.locoAddress.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.locoAddress.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.locoAddress.Name = "locoAddress";
            // 
            // Direction_Label
            // 
            resources.ApplyResources(this.Direction_Label, "Direction_Label");
            this.Direction_Label.Name = "Direction_Label";
            // 
            // Speed_Label
            // 
            resources.ApplyResources(this.Speed_Label, "Speed_Label");
            this.Speed_Label.Name = "Speed_Label";
            // 
            // speedSlider
            // 
            resources.ApplyResources(this.speedSlider, "speedSlider");
            this.speedSlider.Name = "speedSlider";
            // 
            // Functions_Panel
            // 
            resources.ApplyResources(this.Functions_Panel, "Functions_Panel");
            this.Functions_Panel.Name = "Functions_Panel";
            for (int f = 0; f < functions.Length; f++)
            {
                functions[f] = new System.Windows.Forms.CheckBox();
                resources.ApplyResources(functions[f], "Function");
                functions[f].Appearance = System.Windows.Forms.Appearance.Button;
                functions[f].Name = "F" + f;
                functions[f].Text = "F" + f;
                this.Functions_Panel.Controls.Add(functions[f]);
            }
            // 
            // Drive_Panel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.Address_Label);
            this.Controls.Add(this.locoAddress);
            this.Controls.Add(this.Direction_Label);
            this.Controls.Add(this.Speed_Label);
            this.Controls.Add(this.speedSlider);
            this.Controls.Add(this.Functions_Panel);
            this.Name = "Drive_Panel";
            ((System.ComponentModel.ISupportInitialize)(this.locoAddress)).EndInit();
            this.Functions_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
