namespace SolriRo
{
  partial class SpeedSlider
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeedSlider));
      this.Speed_Picture = new System.Windows.Forms.PictureBox();
      this.Speed_Panel = new System.Windows.Forms.Panel();
      this.Speed_Tracker = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.Speed_Picture)).BeginInit();
      this.Speed_Panel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Speed_Tracker)).BeginInit();
      this.SuspendLayout();
      // 
      // Speed_Picture
      // 
      this.Speed_Picture.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.Speed_Picture.Image = ((System.Drawing.Image)(resources.GetObject("Speed_Picture.Image")));
      this.Speed_Picture.Location = new System.Drawing.Point(0, 0);
      this.Speed_Picture.Margin = new System.Windows.Forms.Padding(0);
      this.Speed_Picture.Name = "Speed_Picture";
      this.Speed_Picture.Size = new System.Drawing.Size(290, 130);
      this.Speed_Picture.TabIndex = 0;
      this.Speed_Picture.TabStop = false;
      this.Speed_Picture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AnyMouseDown);
      this.Speed_Picture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AnyMouseMove);
      this.Speed_Picture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AnyMouseUp);
      // 
      // Speed_Panel
      // 
      this.Speed_Panel.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.Speed_Panel.BackColor = System.Drawing.Color.Transparent;
      this.Speed_Panel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Speed_Panel.BackgroundImage")));
      this.Speed_Panel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.Speed_Panel.Controls.Add(this.Speed_Tracker);
      this.Speed_Panel.Controls.Add(this.Speed_Picture);
      this.Speed_Panel.Location = new System.Drawing.Point(0, 0);
      this.Speed_Panel.Margin = new System.Windows.Forms.Padding(0);
      this.Speed_Panel.MaximumSize = new System.Drawing.Size(280, 129);
      this.Speed_Panel.MinimumSize = new System.Drawing.Size(8, 129);
      this.Speed_Panel.Name = "Speed_Panel";
      this.Speed_Panel.Size = new System.Drawing.Size(8, 129);
      this.Speed_Panel.TabIndex = 1;
      // 
      // Speed_Tracker
      // 
      this.Speed_Tracker.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.Speed_Tracker.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Speed_Tracker.BackgroundImage")));
      this.Speed_Tracker.Image = ((System.Drawing.Image)(resources.GetObject("Speed_Tracker.Image")));
      this.Speed_Tracker.Location = new System.Drawing.Point(0, 41);
      this.Speed_Tracker.Name = "Speed_Tracker";
      this.Speed_Tracker.Size = new System.Drawing.Size(48, 48);
      this.Speed_Tracker.TabIndex = 1;
      this.Speed_Tracker.TabStop = false;
      this.Speed_Tracker.Visible = false;
      this.Speed_Tracker.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TrackerMouseDown);
      this.Speed_Tracker.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TrackerMouseMove);
      this.Speed_Tracker.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TrackerMouseUp);
      // 
      // SpeedSlider
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.Speed_Panel);
      this.Cursor = System.Windows.Forms.Cursors.Hand;
      this.DoubleBuffered = true;
      this.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.MaximumSize = new System.Drawing.Size(290, 132);
      this.MinimumSize = new System.Drawing.Size(290, 132);
      this.Name = "SpeedSlider";
      this.Size = new System.Drawing.Size(290, 132);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AnyMouseDown);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AnyMouseMove);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AnyMouseUp);
      ((System.ComponentModel.ISupportInitialize)(this.Speed_Picture)).EndInit();
      this.Speed_Panel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.Speed_Tracker)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.PictureBox Speed_Picture;
    private System.Windows.Forms.Panel Speed_Panel;
    private System.Windows.Forms.PictureBox Speed_Tracker;
  }
}
