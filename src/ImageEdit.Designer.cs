using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SolriRo
{
    partial class ImageEdit
    {
        private IContainer components = null;

        #region Designer generated code
        /// This method is required to support the Designer functionality, it does not
        /// contain the normal code editor layout. Its contents should not be modified by user;
        /// the normal code editor can be used for help.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageEdit));
            this.EditPictureBox = new SolriRo.PanningPictureBox();
            this.ImageEditToolbar = new System.Windows.Forms.ToolStrip();
            this.PanButton = new System.Windows.Forms.ToolStripButton();
            this.PanLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.PaintTransparentButton = new System.Windows.Forms.ToolStripButton();
            this.PaintSizeLabel = new System.Windows.Forms.ToolStripLabel();
            this.PaintSizeTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.FloodfillButton = new System.Windows.Forms.ToolStripButton();
            this.ToleranceLabel = new System.Windows.Forms.ToolStripLabel();
            this.ToleranceTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ZoomInButton = new System.Windows.Forms.ToolStripButton();
            this.ZoomOutButton = new System.Windows.Forms.ToolStripButton();
            this.ZoomLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.UndoButton = new System.Windows.Forms.ToolStripButton();
            this.MainGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).BeginInit();
            this.Button_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Property_Image)).BeginInit();
            this.Content_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EditPictureBox)).BeginInit();
            this.ImageEditToolbar.SuspendLayout();
            this.SuspendLayout();
            this.MainGroup.Controls.Add(this.ImageEditToolbar);
            this.MainGroup.Controls.Add(this.EditPictureBox);
            this.MainGroup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(148)))), ((int)(((byte)(66)))));
            resources.ApplyResources(this.MainGroup, "MainGroup");
            resources.ApplyResources(this.Button_Panel, "Button_Panel");
            resources.ApplyResources(this.Apply_Button, "Apply_Button");
            this.Apply_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Apply_Button.FlatAppearance.BorderSize = 0;
            this.Apply_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.Apply_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.TheTooltip.SetToolTip(this.Apply_Button, resources.GetString("Apply_Button.ToolTip"));
            resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
            this.Cancel_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Cancel_Button.FlatAppearance.BorderSize = 0;
            this.Cancel_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.Cancel_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.TheTooltip.SetToolTip(this.Cancel_Button, resources.GetString("Cancel_Button.ToolTip"));
            resources.ApplyResources(this.Property_Image, "Property_Image");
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
            this.Help_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.Help_Button.FlatAppearance.BorderSize = 0;
            this.Help_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
            this.Help_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.TheTooltip.SetToolTip(this.Help_Button, resources.GetString("Help_Button.ToolTip"));
            this.EditPictureBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(195)))), ((int)(((byte)(183)))));
            resources.ApplyResources(this.EditPictureBox, "EditPictureBox");
            this.EditPictureBox.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.EditPictureBox.Name = "EditPictureBox";
            this.EditPictureBox.Pan = new System.Drawing.Point(0, 0);
            this.EditPictureBox.TabStop = false;
            this.EditPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EditPictureBox_MouseDown);
            this.EditPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EditPictureBox_MouseMove);
            this.EditPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EditPictureBox_MouseUp);
            this.ImageEditToolbar.GripStyle = ToolStripGripStyle.Hidden;
            this.ImageEditToolbar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ImageEditToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PanButton,
            this.PanLabel,
            this.toolStripSeparator1,
            this.PaintTransparentButton,
            this.PaintSizeLabel,
            this.PaintSizeTextBox,
            this.toolStripSeparator2,
            this.FloodfillButton,
            this.ToleranceLabel,
            this.ToleranceTextBox,
            this.toolStripSeparator3,
            this.ZoomInButton,
            this.ZoomOutButton,
            this.ZoomLabel,
            this.toolStripSeparator4,
            this.UndoButton});
            resources.ApplyResources(this.ImageEditToolbar, "ImageEditToolbar");
            this.ImageEditToolbar.Name = "ImageEditToolbar";
            this.PanButton.Checked = true;
            this.PanButton.CheckOnClick = true;
            this.PanButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PanButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PanButton.DoubleClickEnabled = true;
            resources.ApplyResources(this.PanButton, "PanButton");
            this.PanButton.Name = "PanButton";
            this.PanButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.PanButton.Click += new System.EventHandler(this.ToolButton_Click);
            this.PanButton.DoubleClick += new System.EventHandler(this.PanButton_DoubleClick);
            resources.ApplyResources(this.PanLabel, "PanLabel");
            this.PanLabel.Name = "PanLabel";
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.PaintTransparentButton.CheckOnClick = true;
            this.PaintTransparentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.PaintTransparentButton, "PaintTransparentButton");
            this.PaintTransparentButton.Name = "PaintTransparentButton";
            this.PaintTransparentButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.PaintTransparentButton.Click += new System.EventHandler(this.ToolButton_Click);
            this.PaintSizeLabel.Name = "PaintSizeLabel";
            resources.ApplyResources(this.PaintSizeLabel, "PaintSizeLabel");
            this.PaintSizeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.PaintSizeTextBox, "PaintSizeTextBox");
            this.PaintSizeTextBox.Name = "PaintSizeTextBox";
            this.PaintSizeTextBox.TextChanged += new System.EventHandler(this.PaintSizeTextBox_TextChanged);
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.FloodfillButton.CheckOnClick = true;
            this.FloodfillButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.FloodfillButton, "FloodfillButton");
            this.FloodfillButton.Name = "FloodfillButton";
            this.FloodfillButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.FloodfillButton.Click += new System.EventHandler(this.ToolButton_Click);
            this.ToleranceLabel.Name = "ToleranceLabel";
            resources.ApplyResources(this.ToleranceLabel, "ToleranceLabel");
            this.ToleranceTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.ToleranceTextBox, "ToleranceTextBox");
            this.ToleranceTextBox.Name = "ToleranceTextBox";
            this.ToleranceTextBox.TextChanged += new System.EventHandler(this.ToleranceTextBox_TextChanged);
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.ZoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.ZoomInButton, "ZoomInButton");
            this.ZoomInButton.Name = "ZoomInButton";
            this.ZoomInButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.ZoomInButton.Click += new System.EventHandler(this.ZoomInButton_Click);
            this.ZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.ZoomOutButton, "ZoomOutButton");
            this.ZoomOutButton.Name = "ZoomOutButton";
            this.ZoomOutButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.ZoomOutButton.Click += new System.EventHandler(this.ZoomOutButton_Click);
            this.ZoomLabel.DoubleClickEnabled = true;
            this.ZoomLabel.Name = "ZoomLabel";
            resources.ApplyResources(this.ZoomLabel, "ZoomLabel");
            this.ZoomLabel.DoubleClick += new System.EventHandler(this.ZoomButton_DoubleClick);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.UndoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.UndoButton, "UndoButton");
            this.UndoButton.Name = "UndoButton";
            this.UndoButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.UndoButton.Click += new System.EventHandler(this.UndoButton_Click);
            resources.ApplyResources(this, "$this");
            this.KeyPreview = true;
            this.Name = "ImageEdit";
            this.PropertyModal = true;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ImageEdit_KeyPress);
            this.Controls.SetChildIndex(this.Button_Panel, 0);
            this.Controls.SetChildIndex(this.Content_Panel, 0);
            this.MainGroup.ResumeLayout(false);
            this.MainGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).EndInit();
            this.Button_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Property_Image)).EndInit();
            this.Content_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.EditPictureBox)).EndInit();
            this.ImageEditToolbar.ResumeLayout(false);
            this.ImageEditToolbar.PerformLayout();
            this.ResumeLayout(false);
        }

        private PanningPictureBox EditPictureBox;
        #endregion

        private ToolStrip ImageEditToolbar;
        private ToolStripButton PanButton;
        private ToolStripButton PaintTransparentButton;
        private ToolStripButton FloodfillButton;
        private ToolStripLabel ToleranceLabel;
        private ToolStripTextBox ToleranceTextBox;
        private ToolStripLabel PaintSizeLabel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripTextBox PaintSizeTextBox;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton ZoomInButton;
        private ToolStripButton ZoomOutButton;
        private ToolStripLabel ZoomLabel;
        private ToolStripLabel PanLabel;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton UndoButton;
    }
}
