/*
 * Shows a property window that holds a Drive_Panel for driving a locomotive by its address. The
 * constructor builds the controls and hooks address changes so each new address is stored under
 * "Drive/Address" in Program.ModuleKey. OnLoad reads that stored value back. LoadFromModule clears
 * the command station's address-step and slot lists, then sends two commands, each followed by
 * CommandStation.Delay(100). Closing the window closes the panel and removes this form from
 * Control_Props.drivers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO.Ports;

namespace SolriRo
{
    public class Drive_Props : PropertyForm
    {
        private Drive_Panel drive_Panel;

        private System.ComponentModel.IContainer components = null;

        public Drive_Props()
        {
            InitializeComponent();
            // add real App name to properties
            Text = string.Format(Text, "IB 3");
            ActiveControl = drive_Panel;
            // Executed if the locoaddress is changed by the user
            drive_Panel.locoAddress.ValueChanged += LocoAddress_ValueChanged;

        }
        public override void LoadFromModule()
        {
            base.LoadFromModule();
            // Reset Commandstation to the correct configuration
            CommandStation.Instance.cmd.AddressSteps.Clear();
            CommandStation.Instance.cmd.SavedSlots.Clear();
            CommandStation.Instance.cmd.ActualSlots.Clear();
            // Send Qx:C:DCC [DEM]
            CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:C:DCC", "[DEM]");
            CommandStation.Delay(100);
            // Send Qx:C:CMD [DEM]
            CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:C:CMD", "[DEM]");
            CommandStation.Delay(100);
        }
        protected override void ApplyForm()
        {
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Default address 3?, should be changed before startup of the driver panel
            if (drive_Panel.locoAddress.Value == 3 ) drive_Panel.locoAddress.Value = int.Parse(Program.ModuleKey.GetValue("Drive/Address", "3") as string);
            // Set the ForeColor of the control
            drive_Panel.ForeColor = this.FormForecolor;
        }

        public override bool CanClose()
        {
            return true;
        }
        protected override void OnClosed(EventArgs e)
        {
            drive_Panel.Close();
            base.OnClosed(e);
            // Removes this form from the shared driver list once the panel and the base form have
            // closed.
            Control_Props.drivers.Remove(this);

        }

        public int LocoAddress
        {
            get
            {
                return drive_Panel.LocoAddress;
            }

            set
            {
                drive_Panel.LocoAddress = value;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Keeps the hosted panel's visibility the same as the window's.
            drive_Panel.Visible = this.Visible;
        }


        private void LocoAddress_ValueChanged(object sender, EventArgs e)
        {
            // Stores every change so the next OnLoad can restore the address.
            Program.ModuleKey.SetValue("Drive/Address", drive_Panel.locoAddress.Value.ToString());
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Drive_Props));
            this.drive_Panel = new SolriRo.Drive_Panel();
            this.MainGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).BeginInit();
            this.Button_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Property_Image)).BeginInit();
            this.Content_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainGroup
            // 
            resources.ApplyResources(this.MainGroup, "MainGroup");
            this.MainGroup.Controls.Add(this.drive_Panel);
            this.TheTooltip.SetToolTip(this.MainGroup, resources.GetString("MainGroup.ToolTip"));
            // 
            // Button_Panel
            // 
            resources.ApplyResources(this.Button_Panel, "Button_Panel");
            this.TheTooltip.SetToolTip(this.Button_Panel, resources.GetString("Button_Panel.ToolTip"));
            // 
            // Apply_Button
            // 
            resources.ApplyResources(this.Apply_Button, "Apply_Button");
            this.Apply_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Apply_Button.FlatAppearance.BorderSize = 0;
            this.Apply_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.Apply_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.TheTooltip.SetToolTip(this.Apply_Button, resources.GetString("Apply_Button.ToolTip"));
            // 
            // Cancel_Button
            // 
            resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
            this.Cancel_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Cancel_Button.FlatAppearance.BorderSize = 0;
            this.Cancel_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.Cancel_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.TheTooltip.SetToolTip(this.Cancel_Button, resources.GetString("Cancel_Button.ToolTip"));
            // 
            // Property_Image
            // 
            resources.ApplyResources(this.Property_Image, "Property_Image");
            this.Property_Image.Image = global::SolriRo.Properties.Resources.dcc;
            this.TheTooltip.SetToolTip(this.Property_Image, resources.GetString("Property_Image.ToolTip"));
            // 
            // Content_Panel
            // 
            resources.ApplyResources(this.Content_Panel, "Content_Panel");
            this.TheTooltip.SetToolTip(this.Content_Panel, resources.GetString("Content_Panel.ToolTip"));
            // 
            // CheckBoxImageList
            // 
            this.CheckBoxImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("CheckBoxImageList.ImageStream")));
            this.CheckBoxImageList.Images.SetKeyName(0, "switch3_off.png");
            this.CheckBoxImageList.Images.SetKeyName(1, "switch3_on.png");
            this.CheckBoxImageList.Images.SetKeyName(2, "switch4_off.png");
            this.CheckBoxImageList.Images.SetKeyName(3, "switch4_on.png");
            // 
            // RadioImageList
            // 
            this.RadioImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("RadioImageList.ImageStream")));
            this.RadioImageList.Images.SetKeyName(0, "switch4_off.png");
            this.RadioImageList.Images.SetKeyName(1, "switch4_on.png");
            // 
            // Help_Button
            // 
            resources.ApplyResources(this.Help_Button, "Help_Button");
            this.Help_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Help_Button.FlatAppearance.BorderSize = 0;
            this.Help_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.Help_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.TheTooltip.SetToolTip(this.Help_Button, resources.GetString("Help_Button.ToolTip"));
            // 
            // drive_Panel
            // 
            resources.ApplyResources(this.drive_Panel, "drive_Panel");
            this.drive_Panel.BackColor = System.Drawing.Color.Transparent;
            this.drive_Panel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.drive_Panel.LocoAddress = 3;
            this.drive_Panel.Name = "drive_Panel";
            this.drive_Panel.Tag = "DR5000-Rijden met loc: ";
            this.TheTooltip.SetToolTip(this.drive_Panel, resources.GetString("drive_Panel.ToolTip"));
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ConfigPage = "YD7010=32";
            this.ContextMenuStrip = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HasApplyButton = false;
            this.MinimizeBox = true;
            this.Name = "Drive_Props";
            this.ShowInTaskbar = true;
            this.TheTooltip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Controls.SetChildIndex(this.Button_Panel, 0);
            this.Controls.SetChildIndex(this.Content_Panel, 0);
            this.MainGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).EndInit();
            this.Button_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Property_Image)).EndInit();
            this.Content_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

     }

}
