/*
 * Hosts a Switchboard_Panel for operating turnouts and keeps one configuration string per first
 * turnout address in Program.ModuleKey, under "Control/SwitchConfigs/" plus the address. OnLoad
 * picks the address and loads its configuration into the panel, and OnClosed saves it back. The
 * Import, Export and Reset buttons move that string between the panel, a file and the stored
 * values. Whenever the panel's address control changes, the address is saved under
 * "Switch/Address".
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace SolriRo
{
	/// <summary>
	///   Dialog to operate a switchboard of turnouts
	/// </summary>
	public class Switchboard_Props : PropertyForm
	{
		private System.Windows.Forms.Button ImportButton;
		private System.Windows.Forms.Button ExportButton;
		private System.Windows.Forms.OpenFileDialog openImportFileDialog;
		private System.Windows.Forms.SaveFileDialog saveExportFileDialog;
		private Switchboard_Panel turnout_Panel;
		private System.Windows.Forms.Button ResetButton;
		private System.ComponentModel.IContainer components = null;

		public Switchboard_Props()
		{
			InitializeComponent();

			ActiveControl = turnout_Panel;
			// Saves the address each time the user changes it, so the next OnLoad can start there.
			turnout_Panel.turnoutAddress.ValueChanged += new EventHandler(TurnoutAddress_ValueChanged);
		}

		protected override void ApplyForm()
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			// Sets the working directory to the folder of the executing assembly before the base
			// load, so relative paths used afterwards resolve there.
			System.IO.Directory.SetCurrentDirectory(System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath));
			base.OnLoad(e);
			turnout_Panel.ForeColor = FormForecolor;
			// 1 is the designer's address, so the last saved address is restored only when no
			// other address was set before loading.
			if (FirstTurnout == 1)
				FirstTurnout = int.Parse(Program.ModuleKey.GetValue("Switch/Address", "1") as string);
			// When no configuration is stored for the address, the panel receives an empty string.
			Config = Program.ModuleKey.GetValue("Control/SwitchConfigs/" + FirstTurnout.ToString(), "") as string;
		}

		public int FirstTurnout
		{
			get
			{
				return turnout_Panel.TurnoutAddress;
			}
			set
			{
				turnout_Panel.SetTurnoutAddress(value);
			}
		}

		public string Config
		{
			get
			{
				return turnout_Panel.Config;
			}
			set
			{
				turnout_Panel.Config = value;
			}
		}

		public override bool CanClose()
		{
			return true;
		}

		protected override void OnClosed(EventArgs e)
		{
			// Saves under the address current at closing, before the panel is closed; the form
			// then removes itself from Control_Props.switchboards.
			Program.ModuleKey.SetValue("Control/SwitchConfigs/" + FirstTurnout.ToString(), Config);
			turnout_Panel.Close();
			base.OnClosed(e);
			Control_Props.switchboards.Remove(this);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			turnout_Panel.Visible = Visible;
		}

		private void TurnoutAddress_ValueChanged(object sender, EventArgs e)
		{
			Program.ModuleKey.SetValue("Switch/Address", FirstTurnout.ToString());
		}

		private void ExportButton_Click(object sender, System.EventArgs e)
		{
			// For address 12 this suggests "SwitchBoard 12.xml"; later exports reuse the last
			// chosen name.
			if (string.IsNullOrEmpty(saveExportFileDialog.FileName))
				saveExportFileDialog.FileName = "SwitchBoard " + turnout_Panel.TurnoutAddress.ToString() + ".xml";
			if (saveExportFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					FileStream file = File.Create(saveExportFileDialog.FileName);
					StreamWriter writer = new StreamWriter(file);
					try
					{
						writer.Write(Config);
						writer.Flush();
					}
					finally
					{
						writer.Close();
						writer.Dispose();
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, "Cannot export to: " + saveExportFileDialog.FileName + "\n\n" + ex.Message, Text);
				}
			}
		}

		private void ImportButton_Click(object sender, System.EventArgs e)
		{
			if (string.IsNullOrEmpty(openImportFileDialog.FileName))
				openImportFileDialog.FileName = "SwitchBoard *.xml";
			if (openImportFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					FileStream file = File.OpenRead(openImportFileDialog.FileName);
					StreamReader reader = new StreamReader(file);
					string config = reader.ReadToEnd();
					reader.Close();
					reader.Dispose();
					// The text is copied into memory only so that it can be deserialized to read
					// TurnoutAddress; the capacity allows three bytes per character, and DTD
					// processing and external resolution are off.
					MemoryStream ms = new MemoryStream(config.Length * 3);
					StreamWriter sw = new StreamWriter(ms);
					sw.WriteLine(config);
					sw.Flush();
					ms.Position = 0;
					XmlReaderSettings settings = new XmlReaderSettings();
					settings.DtdProcessing = DtdProcessing.Prohibit;
					settings.XmlResolver = null;
					SwitchboardPanelConfig panelConfig = new XmlSerializer(typeof(SwitchboardPanelConfig)).Deserialize(XmlReader.Create(ms, settings)) as SwitchboardPanelConfig;
					// Stores the raw file text under the address found in the file, then switches
					// the panel to that address; if deserialization yields null, reading
					// TurnoutAddress throws and the message box reports the failure.
					Program.ModuleKey.SetValue("Control/SwitchConfigs/" + panelConfig.TurnoutAddress.ToString(), config);
					turnout_Panel.PrevTurnout = 0;
					FirstTurnout = panelConfig.TurnoutAddress;
					sw.Close();
					sw.Dispose();
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, "Cannot import from: " + openImportFileDialog.FileName + "\n\n" + ex.Message, Text);
				}
			}
		}

		private void ResetButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// DeleteValue throws when nothing is stored for this address, and the empty catch
				// then skips the remaining steps; otherwise PrevTurnout is cleared and the panel
				// is set again to the same address.
				Program.ModuleKey.DeleteValue("Control/SwitchConfigs/" + FirstTurnout.ToString());
				turnout_Panel.PrevTurnout = 0;
				FirstTurnout = FirstTurnout;
			}
			catch { }
		}

		#region Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Switchboard_Props));
			this.turnout_Panel = new SolriRo.Switchboard_Panel();
			this.ImportButton = new System.Windows.Forms.Button();
			this.ExportButton = new System.Windows.Forms.Button();
			this.openImportFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveExportFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.ResetButton = new System.Windows.Forms.Button();
			this.MainGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).BeginInit();
			this.Button_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Property_Image)).BeginInit();
			this.Content_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainGroup
			// 
			this.MainGroup.Controls.Add(this.turnout_Panel);
			resources.ApplyResources(this.MainGroup, "MainGroup");
			// 
			// Button_Panel
			// 
			this.Button_Panel.Controls.Add(this.ResetButton);
			this.Button_Panel.Controls.Add(this.ImportButton);
			this.Button_Panel.Controls.Add(this.ExportButton);
			resources.ApplyResources(this.Button_Panel, "Button_Panel");
			this.Button_Panel.Controls.SetChildIndex(this.Help_Button, 0);
			this.Button_Panel.Controls.SetChildIndex(this.Cancel_Button, 0);
			this.Button_Panel.Controls.SetChildIndex(this.ExportButton, 0);
			this.Button_Panel.Controls.SetChildIndex(this.Apply_Button, 0);
			this.Button_Panel.Controls.SetChildIndex(this.ImportButton, 0);
			this.Button_Panel.Controls.SetChildIndex(this.ResetButton, 0);
			// 
			// Apply_Button
			// 
			this.Apply_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.Apply_Button.FlatAppearance.BorderSize = 0;
			this.Apply_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
			this.Apply_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
			resources.ApplyResources(this.Apply_Button, "Apply_Button");
			this.TheTooltip.SetToolTip(this.Apply_Button, resources.GetString("Apply_Button.ToolTip"));
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.Cancel_Button.FlatAppearance.BorderSize = 0;
			this.Cancel_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
			this.Cancel_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
			resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
			// 
			// Property_Image
			// 
			resources.ApplyResources(this.Property_Image, "Property_Image");
			this.Property_Image.Image = global::SolriRo.Properties.Resources.dcc;
			// 
			// Content_Panel
			// 
			resources.ApplyResources(this.Content_Panel, "Content_Panel");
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
			this.Help_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.Help_Button.FlatAppearance.BorderSize = 0;
			this.Help_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
			this.Help_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
			// 
			// turnout_Panel
			// 
			this.turnout_Panel.BackColor = System.Drawing.Color.Transparent;
			this.turnout_Panel.Config = resources.GetString("turnout_Panel.Config");
			resources.ApplyResources(this.turnout_Panel, "turnout_Panel");
			this.turnout_Panel.ForeColor = System.Drawing.Color.RoyalBlue;
			this.turnout_Panel.Name = "turnout_Panel";
			this.turnout_Panel.PrevTurnout = -1;
			this.turnout_Panel.Tag = "DR5000-Wissels schakelen: ";
			this.turnout_Panel.TurnoutAddress = 1;
			// 
			// ImportButton
			// 
			this.ImportButton.FlatAppearance.BorderSize = 0;
			this.ImportButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
			this.ImportButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(251)))));
			resources.ApplyResources(this.ImportButton, "ImportButton");
			this.ImportButton.ForeColor = System.Drawing.Color.Black;
			this.ImportButton.Image = global::SolriRo.Properties.Resources.import_flat_orange;
			this.ImportButton.Name = "ImportButton";
			this.TheTooltip.SetToolTip(this.ImportButton, resources.GetString("ImportButton.ToolTip"));
			this.ImportButton.UseVisualStyleBackColor = true;
			this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
			// 
			// ExportButton
			// 
			this.ExportButton.FlatAppearance.BorderSize = 0;
			this.ExportButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
			this.ExportButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(251)))));
			resources.ApplyResources(this.ExportButton, "ExportButton");
			this.ExportButton.ForeColor = System.Drawing.Color.Black;
			this.ExportButton.Image = global::SolriRo.Properties.Resources.export_flat_green;
			this.ExportButton.Name = "ExportButton";
			this.TheTooltip.SetToolTip(this.ExportButton, resources.GetString("ExportButton.ToolTip"));
			this.ExportButton.UseVisualStyleBackColor = true;
			this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
			// 
			// openImportFileDialog
			// 
			resources.ApplyResources(this.openImportFileDialog, "openImportFileDialog");
			this.openImportFileDialog.RestoreDirectory = true;
			// 
			// saveExportFileDialog
			// 
			resources.ApplyResources(this.saveExportFileDialog, "saveExportFileDialog");
			this.saveExportFileDialog.RestoreDirectory = true;
			// 
			// ResetButton
			// 
			this.ResetButton.FlatAppearance.BorderSize = 0;
			this.ResetButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
			this.ResetButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(251)))));
			resources.ApplyResources(this.ResetButton, "ResetButton");
			this.ResetButton.ForeColor = System.Drawing.Color.Black;
			this.ResetButton.Name = "ResetButton";
			this.TheTooltip.SetToolTip(this.ResetButton, resources.GetString("ResetButton.ToolTip"));
			this.ResetButton.UseVisualStyleBackColor = true;
			this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
			// 
			// Switchboard_Props
			// 
			resources.ApplyResources(this, "$this");
			this.ConfigPage = "YD7010=33";
			this.ContextMenuStrip = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HasApplyButton = false;
			this.MinimizeBox = true;
			this.Name = "Switchboard_Props";
			this.ShowInTaskbar = true;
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
