/*
 * Shows log messages raised by the CommandStation singleton in a scrolling list and can also copy
 * them to a text file. The constructor subscribes Instance_Logging to
 * CommandStation.Instance.Logging, and Dispose removes that subscription. Each message is passed
 * on to DoLog on the UI thread, which trims old rows, can prefix the time since the previous
 * message, and writes every line to the list and to the shared file writer when one is open.
 * LogToFile_CheckedChanged opens and closes that writer, and both closing overrides close it. The
 * options are saved to and restored from Program.ModuleKey under "Logging/" names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using Microsoft.Win32;

namespace SolriRo
{
	/// <summary>
	///   Dialog to set logging
	/// </summary>
	public class Logging_Props : PropertyForm
	{
		#region Variables
		/// <summary>
		/// Vertical gap between the bottom of MainGroup and the button panel, measured once at
		/// construction so that OnResize can keep the same gap as the form is resized.
		/// </summary>
		private int heightDiff;
		/// <summary>
		/// Time of day, in milliseconds, of the previous timestamped message; DoLog subtracts it
		/// from the current time to show the gap between messages.
		/// </summary>
		private double lasttime = DateTime.Now.TimeOfDay.TotalMilliseconds;
		private delegate void DoLogDelegate(string log);
		private delegate void SetTextDelegate();
		private System.Windows.Forms.ListBox logListBox;
		private IContainer components;
		private System.Windows.Forms.ContextMenuStrip LogMenu;
		private System.Windows.Forms.ToolStripMenuItem Freeze;
		private System.Windows.Forms.ToolStripMenuItem Clear;
		private System.Windows.Forms.ToolStripMenuItem ShowTime;
		/// <summary>
		/// Open log file, or null while logging to file is off; DoLog writes to it, and
		/// LogToFile_CheckedChanged and the closing overrides close it.
		/// </summary>
		private System.IO.TextWriter file = null;
		private System.Windows.Forms.CheckBox LogToFile;
		private System.Windows.Forms.Button FileBrowse;
		private System.Windows.Forms.TextBox FileName;
		private System.Windows.Forms.SaveFileDialog SaveFileDialog;
		#endregion
		/// <summary>
		///   Constructor
		/// </summary>
		public Logging_Props()
		{
			InitializeComponent();

			FormBorderStyle = FormBorderStyle.Sizable;

			// Measured after InitializeComponent so that it reflects the designer layout.
			heightDiff = Button_Panel.Top - Content_Panel.Top - MainGroup.Top - MainGroup.Height;
			// The design size becomes the minimum, so the window can only grow; a double-click
			// returns it to this size.
			MinimumSize = new Size(Width, Height);

			CommandStation.Instance.Logging += new CommandStation.LogHandler(Instance_Logging);

			Clear.Click += new EventHandler(Clear_Click);
			// A ninth command-line argument supplies the size and an eighth the location; without
			// them the saved size and position are restored.
			if (Program.Args != null && Program.Args.Length > 8)
				Utils.SetFormSize(this, Program.Args[8]);
			else
				Utils.RestoreSize("Logging/Size", this);

			if (Program.Args != null && Program.Args.Length > 7)
				Utils.SetCenterLocation(this, Program.Args[7]);
			else
				Utils.RestorePosition("Logging/Location", this);

		}

		/// <summary>
		/// Changes the Backgroundcolor of LogList
		/// </summary>
		[Category("LoggingForm")]
		public virtual Color LogBackground
		{
			get
			{
				return Color.FromArgb(255, 0, 148, 66);
			}
		}

		/// <summary>
		/// Changes the Textcolor of LogList
		/// </summary>
		[Category("LoggingForm")]
		public virtual Color LogForecolor
		{
			get
			{
				return Color.White;
			}
		}

		/// <summary>
		///   True if the form is loading
		/// </summary>
		public override bool Loading
		{
			// Only false is passed on to the base; assigning true has no effect.
			set
			{
				if (!value)
				{
					base.Loading = value;
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Example: if Button_Panel.Top - Content_Panel.Top - MainGroup.Top is 300 and
			// heightDiff is 10, the group becomes 290 high.
			MainGroup.Height = Button_Panel.Top - Content_Panel.Top - MainGroup.Top - heightDiff;
			MainGroup.Width = Content_Panel.Width - 2 * MainGroup.Left;
		}

		/// <summary>
		///   Initialization of the form
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			logListBox.BackColor = LogBackground;
			logListBox.ForeColor = LogForecolor;

			try
			{
				MainGroup.Text = "IB 3-" + MainGroup.Text;
				Text = MainGroup.Text;
			}
			catch (Exception) { }

			// FileName must be filled before LogToFile, because setting LogToFile.Checked raises
			// LogToFile_CheckedChanged, which opens FileName.Text at once when the stored value is
			// "True"; bool.Parse throws on any stored text other than True or False.
			FileName.Text = Program.ModuleKey.GetValue("Logging/FileName", SaveFileDialog.FileName) as string;
			LogToFile.Checked = bool.Parse(Program.ModuleKey.GetValue("Logging/ToFile", "False") as string);
			ShowTime.Checked = bool.Parse(Program.ModuleKey.GetValue("Logging/ShowTime", "False") as string);

			if (Visible)
			{
				SetVisibleCore(true);
				Refresh();
				Application.DoEvents();
			}
		}

		/// <summary>
		///   Close the logging file
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// The same close also runs in OnClosed; resetting to null makes whichever runs second
			// do nothing.
			if (file != null)
			{
				file.Close();
				file = null;
			}

			base.OnClosing(e);
		}

		/// <summary>
		///   Close the logging file
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosed(EventArgs e)
		{
			if (file != null)
			{
				file.Close();
				file = null;
			}

			base.OnClosed(e);
		}

		/// <summary>
		/// Called when the product number has changed.
		/// </summary>
		/// <param name="product"></param>
		protected override void OnProductNumberChanged(string product)
		{
			base.OnProductNumberChanged(product);

			// Invoke runs SetText on the UI thread and waits for it to finish.
			if (this.InvokeRequired)
				this.Invoke(new SetTextDelegate(SetText));
			else
				SetText();
		}

		private void SetText()
		{
			// The prefix is added only when either title lacks it, so repeated product changes do
			// not stack it; the text is rebuilt from mainGroupText.
			if (!this.Text.StartsWith("IB 3-") || !this.MainGroup.Text.StartsWith("IB 3-"))
			{
				this.MainGroup.Text = "IB 3-" + this.mainGroupText;
				this.Text = this.MainGroup.Text;
			}
		}

		/// <summary>
		///   Clear the log display
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void Clear_Click(object sender, EventArgs e)
		{
			logListBox.Items.Clear();
		}

		/// <summary>
		///   Handle an input message in the log
		/// </summary>
		/// <param name="log">New log message</param>
		void Instance_Logging(string log)
		{
			// Logging may be raised on another thread, and the list and file must be touched on
			// the UI thread.
			if (this.InvokeRequired)
				this.Invoke(new DoLogDelegate(DoLog), new object[] { log });
			else
				DoLog(log);
		}

		/// <summary>
		///   Process receiving a new log message
		/// </summary>
		/// <param name="log">log message</param>
		private void DoLog(string log)
		{
			try
			{
				// While Freeze is checked, messages are dropped from both the list and the file,
				// not buffered.
				if (!this.Freeze.Checked)
				{
					// Keeps about two screens of rows; for example, a list 200 pixels high with
					// 13-pixel items gives 200/13 = 15, times 2 = 30, so the oldest rows are
					// removed until 30 remain.
					while (logListBox.Items != null && logListBox.Items.Count > logListBox.Size.Height / logListBox.ItemHeight * 2)
						logListBox.Items.RemoveAt(0);

					if (ShowTime.Checked)
					{
						double now = DateTime.Now.TimeOfDay.TotalMilliseconds;
						// A gap of 37.4 ms gives "0037"; 12345.6 ms gives "12346", of which the
						// last four characters "2346" are kept.
						String dt = (now - lasttime).ToString("0000");
						lasttime = now;
						log = dt.Substring(dt.Length - 4) + ": " + log;
					}

					// A multi-line message becomes one row per line, and a trailing newline adds
					// an empty row.
					string[] lines = log.Split(new char[] { '\n' });
					foreach (string line in lines)
					{
						logListBox.Items.Add(line);
						if (file != null)
							file.WriteLine(line);
					}

					// Selecting the last row scrolls the list to the newest message.
					logListBox.SelectedIndex = logListBox.Items.Count - 1;
				}

			}
			catch
			{
				Close(true);
			}


		}


		private void FileBrowse_Click(object sender, EventArgs e)
		{
			DialogResult dlr;

			dlr = SaveFileDialog.ShowDialog(this);

			if (dlr == DialogResult.OK)
			{
				try
				{
					FileName.Text = SaveFileDialog.FileName;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.ToString());
				}
			}
		}

		private void LogToFile_CheckedChanged(object sender, System.EventArgs e)
		{
			PropertyForm.CheckBox_CheckedChanged(sender, e);

			if (LogToFile.Checked)
			{
				try
				{
					// FileMode.Create overwrites an existing file; the name controls stay disabled
					// while the writer is open.
					file = new StreamWriter(new FileStream(FileName.Text, FileMode.Create));
					FileName.Enabled = false;
					FileBrowse.Enabled = false;
					file.WriteLine("Logging from IB 3 Version: " + Application.ProductVersion.Substring(0, Application.ProductVersion.LastIndexOf('.')));
					file.WriteLine();
				}
				catch (IOException ex)
				{
					file = null;
					FileName.Enabled = true;
					FileBrowse.Enabled = true;
					// Unchecking re-enters this handler, where, because file is null, only the
					// "False" setting is saved.
					LogToFile.Checked = false;
					MessageBox.Show(this, ex.Message, "Open Logging",
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				catch (Exception ex)
				{
					file = null;
					FileName.Enabled = true;
					FileBrowse.Enabled = true;
					LogToFile.Checked = false;
					MessageBox.Show(ex.ToString());
				}
			}
			else
			{
				if (file != null)
				{
					file.Close();
					file = null;
					FileName.Enabled = true;
					FileBrowse.Enabled = true;
				}
			}

			// Runs after either branch, so a failed open stores "False".
			Program.ModuleKey.SetValue("Logging/ToFile", LogToFile.Checked.ToString());
		}

		private void FileName_TextChanged(object sender, System.EventArgs e)
		{
			Program.ModuleKey.SetValue("Logging/FileName", FileName.Text);
		}

		private void ShowTime_CheckedChanged(object sender, System.EventArgs e)
		{
			Program.ModuleKey.SetValue("Logging/ShowTime", ShowTime.Checked.ToString());
		}

		/// <summary>
		/// Wired to both the form and the button panel.
		/// </summary>
		private void Logging_Props_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			Width = MinimumSize.Width;
			Height = MinimumSize.Height;
		}
		#region Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Unsubscribing stops the CommandStation singleton from calling into this form after
			// disposal.
			if (disposing)
				CommandStation.Instance.Logging -= new CommandStation.LogHandler(Instance_Logging);
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Logging_Props));
			this.logListBox = new System.Windows.Forms.ListBox();
			this.LogMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.Freeze = new System.Windows.Forms.ToolStripMenuItem();
			this.Clear = new System.Windows.Forms.ToolStripMenuItem();
			this.ShowTime = new System.Windows.Forms.ToolStripMenuItem();
			this.FileName = new System.Windows.Forms.TextBox();
			this.FileBrowse = new System.Windows.Forms.Button();
			this.LogToFile = new System.Windows.Forms.CheckBox();
			this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.MainGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).BeginInit();
			this.Button_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Property_Image)).BeginInit();
			this.Content_Panel.SuspendLayout();
			this.LogMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainGroup
			// 
			resources.ApplyResources(this.MainGroup, "MainGroup");
			this.MainGroup.Controls.Add(this.LogToFile);
			this.MainGroup.Controls.Add(this.FileBrowse);
			this.MainGroup.Controls.Add(this.FileName);
			this.MainGroup.Controls.Add(this.logListBox);
			// 
			// Button_Panel
			// 
			this.Button_Panel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.Button_Panel, "Button_Panel");
			this.Button_Panel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Logging_Props_MouseDoubleClick);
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
			// 
			// Property_Image
			// 
			resources.ApplyResources(this.Property_Image, "Property_Image");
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
			// logListBox
			// 
			resources.ApplyResources(this.logListBox, "logListBox");
			this.logListBox.BackColor = System.Drawing.Color.FromArgb(34, 45, 90);
			this.logListBox.ContextMenuStrip = this.LogMenu;
			this.logListBox.ForeColor = System.Drawing.Color.White;
			this.logListBox.FormattingEnabled = true;
			this.logListBox.Name = "logListBox";
			// 
			// LogMenu
			// 
			resources.ApplyResources(this.LogMenu, "LogMenu");
			this.LogMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.LogMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Freeze,
            this.Clear,
            this.ShowTime});
			this.LogMenu.Name = "LogMenu";
			// 
			// Freeze
			// 
			this.Freeze.CheckOnClick = true;
			this.Freeze.Name = "Freeze";
			resources.ApplyResources(this.Freeze, "Freeze");
			// 
			// Clear
			// 
			this.Clear.Name = "Clear";
			resources.ApplyResources(this.Clear, "Clear");
			// 
			// ShowTime
			// 
			this.ShowTime.CheckOnClick = true;
			this.ShowTime.Name = "ShowTime";
			resources.ApplyResources(this.ShowTime, "ShowTime");
			this.ShowTime.CheckedChanged += new System.EventHandler(this.ShowTime_CheckedChanged);
			// 
			// FileName
			// 
			resources.ApplyResources(this.FileName, "FileName");
			this.FileName.Name = "FileName";
			this.TheTooltip.SetToolTip(this.FileName, resources.GetString("FileName.ToolTip"));
			this.FileName.TextChanged += new System.EventHandler(this.FileName_TextChanged);
			// 
			// FileBrowse
			// 
			resources.ApplyResources(this.FileBrowse, "FileBrowse");
			this.FileBrowse.Name = "FileBrowse";
			this.TheTooltip.SetToolTip(this.FileBrowse, resources.GetString("FileBrowse.ToolTip"));
			this.FileBrowse.UseVisualStyleBackColor = true;
			this.FileBrowse.Click += new System.EventHandler(this.FileBrowse_Click);
			// 
			// LogToFile
			// 
			resources.ApplyResources(this.LogToFile, "LogToFile");
			this.LogToFile.BackColor = System.Drawing.Color.Transparent;
			this.LogToFile.FlatAppearance.BorderSize = 0;
			this.LogToFile.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.LogToFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.LogToFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.LogToFile.ImageList = this.CheckBoxImageList;
			this.LogToFile.Name = "LogToFile";
			this.TheTooltip.SetToolTip(this.LogToFile, resources.GetString("LogToFile.ToolTip"));
			this.LogToFile.UseVisualStyleBackColor = false;
			this.LogToFile.CheckedChanged += new System.EventHandler(this.LogToFile_CheckedChanged);
			// 
			// SaveFileDialog
			// 
			this.SaveFileDialog.DefaultExt = "xml";
			this.SaveFileDialog.FileName = "Logging.txt";
			resources.ApplyResources(this.SaveFileDialog, "SaveFileDialog");
			this.SaveFileDialog.RestoreDirectory = true;
			// 
			// Logging_Props
			// 
			resources.ApplyResources(this, "$this");
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HasApplyButton = false;
			this.MaximizeBox = true;
			this.Name = "Logging_Props";
			this.ShowInTaskbar = true;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Logging_Props_MouseDoubleClick);
			this.Controls.SetChildIndex(this.Content_Panel, 0);
			this.Controls.SetChildIndex(this.Button_Panel, 0);
			this.MainGroup.ResumeLayout(false);
			this.MainGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).EndInit();
			this.Button_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Property_Image)).EndInit();
			this.Content_Panel.ResumeLayout(false);
			this.LogMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

	}
}
