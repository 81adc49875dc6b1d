namespace SolriRo
{
    public partial class Script_Panel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Script_Panel));
            this.RunButton = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.ScriptText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FileBrowse = new System.Windows.Forms.Button();
            this.FileName = new System.Windows.Forms.TextBox();
            this.PauseButton = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.BackgroundRunButton = new System.Windows.Forms.Button();
            this.ScriptToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SaveButton = new System.Windows.Forms.Button();
            this.PrintSelectButton = new System.Windows.Forms.Button();
            this.HelpButton = new System.Windows.Forms.Button();
            this.AutoStartCheckBox = new System.Windows.Forms.CheckBox();
            this.DebugCheckBox = new System.Windows.Forms.CheckBox();
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.PrintDialog = new System.Windows.Forms.PrintDialog();
            this.LabelPrintDocument = new System.Drawing.Printing.PrintDocument();
            this.SuspendLayout();
            // 
            // RunButton
            // 
            resources.ApplyResources(this.RunButton, "RunButton");
            this.RunButton.ForeColor = System.Drawing.Color.Black;
            this.RunButton.Name = "RunButton";
            this.ScriptToolTip.SetToolTip(this.RunButton, resources.GetString("RunButton.ToolTip"));
            this.RunButton.UseVisualStyleBackColor = true;
            this.RunButton.Click += new System.EventHandler(this.RunButton_Click);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // ScriptText
            // 
            this.ScriptText.AcceptsReturn = true;
            this.ScriptText.AcceptsTab = true;
            resources.ApplyResources(this.ScriptText, "ScriptText");
            this.ScriptText.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("ScriptText.AutoCompleteCustomSource"),
            resources.GetString("ScriptText.AutoCompleteCustomSource1"),
            resources.GetString("ScriptText.AutoCompleteCustomSource2"),
            resources.GetString("ScriptText.AutoCompleteCustomSource3"),
            resources.GetString("ScriptText.AutoCompleteCustomSource4")});
            this.ScriptText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None; // a multiline box has none (Mono would replace the text on Enter)
            this.ScriptText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.ScriptText.HideSelection = false;
            this.ScriptText.Name = "ScriptText";
            this.ScriptText.TextChanged += new System.EventHandler(this.ScriptText_TextChanged);
            this.ScriptText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScriptText_KeyDown);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // FileBrowse
            // 
            resources.ApplyResources(this.FileBrowse, "FileBrowse");
            this.FileBrowse.Name = "FileBrowse";
            this.ScriptToolTip.SetToolTip(this.FileBrowse, resources.GetString("FileBrowse.ToolTip"));
            this.FileBrowse.UseVisualStyleBackColor = true;
            this.FileBrowse.Click += new System.EventHandler(this.FileBrowse_Click);
            // 
            // FileName
            // 
            resources.ApplyResources(this.FileName, "FileName");
            this.FileName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.FileName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.FileName.Name = "FileName";
            this.ScriptToolTip.SetToolTip(this.FileName, resources.GetString("FileName.ToolTip"));
            this.FileName.TextChanged += new System.EventHandler(this.FileName_TextChanged);
            // 
            // PauseButton
            // 
            resources.ApplyResources(this.PauseButton, "PauseButton");
            this.PauseButton.ForeColor = System.Drawing.Color.Black;
            this.PauseButton.Name = "PauseButton";
            this.ScriptToolTip.SetToolTip(this.PauseButton, resources.GetString("PauseButton.ToolTip"));
            this.PauseButton.UseVisualStyleBackColor = true;
            this.PauseButton.Click += new System.EventHandler(this.PauseButton_Click);
            // 
            // StopButton
            // 
            resources.ApplyResources(this.StopButton, "StopButton");
            this.StopButton.ForeColor = System.Drawing.Color.Black;
            this.StopButton.Name = "StopButton";
            this.ScriptToolTip.SetToolTip(this.StopButton, resources.GetString("StopButton.ToolTip"));
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // BackgroundRunButton
            // 
            resources.ApplyResources(this.BackgroundRunButton, "BackgroundRunButton");
            this.BackgroundRunButton.ForeColor = System.Drawing.Color.Black;
            this.BackgroundRunButton.Name = "BackgroundRunButton";
            this.ScriptToolTip.SetToolTip(this.BackgroundRunButton, resources.GetString("BackgroundRunButton.ToolTip"));
            this.BackgroundRunButton.UseVisualStyleBackColor = true;
            // 
            // SaveButton
            // 
            resources.ApplyResources(this.SaveButton, "SaveButton");
            this.SaveButton.ForeColor = System.Drawing.Color.Black;
            this.SaveButton.Name = "SaveButton";
            this.ScriptToolTip.SetToolTip(this.SaveButton, resources.GetString("SaveButton.ToolTip"));
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // PrintSelectButton
            // 
            resources.ApplyResources(this.PrintSelectButton, "PrintSelectButton");
            this.PrintSelectButton.ForeColor = System.Drawing.Color.Black;
            this.PrintSelectButton.Name = "PrintSelectButton";
            this.ScriptToolTip.SetToolTip(this.PrintSelectButton, resources.GetString("PrintSelectButton.ToolTip"));
            this.PrintSelectButton.UseVisualStyleBackColor = true;
            this.PrintSelectButton.Click += new System.EventHandler(this.PrintSelectButton_Click);
            // 
            // HelpButton
            // 
            resources.ApplyResources(this.HelpButton, "HelpButton");
            this.HelpButton.ForeColor = System.Drawing.Color.Black;
            this.HelpButton.Name = "HelpButton";
            this.ScriptToolTip.SetToolTip(this.HelpButton, resources.GetString("HelpButton.ToolTip"));
            this.HelpButton.UseVisualStyleBackColor = true;
            this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // AutoStartCheckBox
            // 
            resources.ApplyResources(this.AutoStartCheckBox, "AutoStartCheckBox");
            this.AutoStartCheckBox.Name = "AutoStartCheckBox";
            this.ScriptToolTip.SetToolTip(this.AutoStartCheckBox, resources.GetString("AutoStartCheckBox.ToolTip"));
            this.AutoStartCheckBox.UseVisualStyleBackColor = true;
            this.AutoStartCheckBox.CheckedChanged += new System.EventHandler(this.AutoStartCheckBox_CheckedChanged);
            // 
            // DebugCheckBox
            // 
            resources.ApplyResources(this.DebugCheckBox, "DebugCheckBox");
            this.DebugCheckBox.Name = "DebugCheckBox";
            this.DebugCheckBox.UseVisualStyleBackColor = true;
            this.DebugCheckBox.CheckedChanged += new System.EventHandler(this.DebugCheckBox_CheckedChanged);
            // 
            // OpenFileDialog
            // 
            this.OpenFileDialog.DefaultExt = "drs";
            this.OpenFileDialog.FileName = "SolriRo.yds";
            resources.ApplyResources(this.OpenFileDialog, "OpenFileDialog");
            this.OpenFileDialog.RestoreDirectory = true;
            // 
            // SaveFileDialog
            // 
            this.SaveFileDialog.DefaultExt = "drs";
            this.SaveFileDialog.FileName = "SolriRo.yds";
            resources.ApplyResources(this.SaveFileDialog, "SaveFileDialog");
            this.SaveFileDialog.RestoreDirectory = true;
            // 
            // PrintDialog
            // 
            this.PrintDialog.UseEXDialog = true;
            // 
            // LabelPrintDocument
            // 
            this.LabelPrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.LabelPrintDocument_PrintPage);
            // 
            // Script_Panel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AutoStartCheckBox);
            this.Controls.Add(this.HelpButton);
            this.Controls.Add(this.PrintSelectButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.DebugCheckBox);
            this.Controls.Add(this.BackgroundRunButton);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.PauseButton);
            this.Controls.Add(this.RunButton);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.ScriptText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.FileBrowse);
            this.Controls.Add(this.FileName);
            this.ForeColor = System.Drawing.Color.RoyalBlue;
            this.Name = "Script_Panel";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button RunButton;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox ScriptText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button FileBrowse;
        private System.Windows.Forms.TextBox FileName;
        private System.Windows.Forms.Button PauseButton;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.Button BackgroundRunButton;
        private System.Windows.Forms.ToolTip ScriptToolTip;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog;
        private System.Windows.Forms.CheckBox DebugCheckBox;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.PrintDialog PrintDialog;
        private System.Drawing.Printing.PrintDocument LabelPrintDocument;
        private System.Windows.Forms.Button PrintSelectButton;
        private System.Windows.Forms.Button HelpButton;
        private System.Windows.Forms.CheckBox AutoStartCheckBox;
    }
}
