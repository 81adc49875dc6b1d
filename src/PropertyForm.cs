/*
 * The base of every settings page: a picture, the page's group of controls and a row of Help,
 * Apply and Cancel buttons. When a page opens it loads its values from the station
 * (LoadFromModule); Apply sends them back (SaveToModule) and marks the page clean; a change the
 * user makes to a settings model marks the visible page dirty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolriRo
{
	public class PropertyForm : Form
	{
		protected GroupBox MainGroup;
		protected Panel Content_Panel;
		protected Panel Button_Panel;
		protected Button Apply_Button;
		protected Button Cancel_Button;
		protected Button Help_Button;
		protected PictureBox Property_Image;
		protected ImageList CheckBoxImageList;
		protected ImageList RadioImageList;
		protected ToolTip TheTooltip;
		protected BindingSource CommandStationBindingSource;
		protected string mainGroupText;
		private IContainer components;

		private bool isDirty;
		private bool hasApplyButton = true;

		public PropertyForm()
		{
			InitializeComponent();
			CommandStation.SettingsChanged += CommandStation_SettingsChanged;
		}

		/// <summary>Document and page of the page's help, e.g. "YD7010=32".</summary>
		[DefaultValue("")]
		public string ConfigPage { get; set; } = string.Empty;

		/// <summary>True when the page is shown as a dialog.</summary>
		[DefaultValue(false)]
		public bool PropertyModal { get; set; }

		/// <summary>True for a page the main window keeps: closing it hides it, and it goes on working.</summary>
		[DefaultValue(false)]
		public bool HideOnClose { get; set; }

		/// <summary>True when the page loads its values from the station as it opens.</summary>
		[DefaultValue(true)]
		public bool PropertyLoading { get; set; } = true;

		[DefaultValue(true)]
		public bool HasApplyButton
		{
			get { return hasApplyButton; }
			set { hasApplyButton = value; Apply_Button.Visible = value; }
		}

		/// <summary>True while the page takes its values from the station.</summary>
		public virtual bool Loading { get; set; }

		public virtual Color FormForecolor { get { return Color.RoyalBlue; } }

		public virtual Image PropertyImage { get { return Program.ConfigImage; } }

		/// <summary>True when the page holds changes not yet sent to the station.</summary>
		public virtual bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; Apply_Button.Enabled = value; }
		}

		public virtual void LoadFromModule()
		{
		}

		public virtual void SaveToModule()
		{
		}

		public virtual void SaveToModuleForImport()
		{
			SaveToModule();
		}

		protected virtual void ApplyForm()
		{
			SaveToModule();
			IsDirty = false;
		}

		/// <summary>Asks before changes that were not applied are lost.</summary>
		public virtual bool CanClose()
		{
			return !IsDirty || MessageBox.Show(this, "Discard the changes that were not applied?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes;
		}

		public void Close(bool force)
		{
			if (force || CanClose())
			{
				IsDirty = false;
				Close();
			}
		}

		protected virtual void OnProductNumberChanged(string product)
		{
		}

		public static void CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox box = sender as CheckBox;
			if (box != null && box.ImageList != null)
				box.ImageIndex = box.Checked ? 1 : 0;
		}

		public static void Radio_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton radio = sender as RadioButton;
			if (radio != null && radio.ImageList != null)
				radio.ImageIndex = radio.Checked ? 1 : 0;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			mainGroupText = MainGroup.Text;
			Property_Image.Image = PropertyImage;
			if (PropertyLoading)
			{
				Loading = true;
				LoadFromModule();
				Loading = false;
			}
			IsDirty = false;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing && !CanClose())
				e.Cancel = true;
			base.OnFormClosing(e);
		}

		protected override void WndProc(ref Message m)
		{
			// A kept page is hidden before any of its closing code runs.
			const int WM_CLOSE = 0x0010;
			if (m.Msg == WM_CLOSE && HideOnClose)
			{
				if (CanClose())
					Hide();
				return;
			}
			base.WndProc(ref m);
		}

		protected override void OnClosed(EventArgs e)
		{
			CommandStation.SettingsChanged -= CommandStation_SettingsChanged;
			base.OnClosed(e);
		}

		private void CommandStation_SettingsChanged()
		{
			if (HasApplyButton && Visible && ContainsFocus && !Loading)
				IsDirty = true;
		}

		private void Apply_Button_Click(object sender, EventArgs e)
		{
			ApplyForm();
		}

		private void Cancel_Button_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void Help_Button_Click(object sender, EventArgs e)
		{
			string document = ConfigPage.Split(';')[0].Split('=')[0];
			if (document.Length != 0)
				Utils.ShowPDF(document + ".pdf");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PropertyForm));
			MainGroup = new GroupBox();
			Content_Panel = new Panel();
			Button_Panel = new Panel();
			Apply_Button = new Button();
			Cancel_Button = new Button();
			Help_Button = new Button();
			Property_Image = new PictureBox();
			CheckBoxImageList = new ImageList(components);
			RadioImageList = new ImageList(components);
			TheTooltip = new ToolTip(components);
			CommandStationBindingSource = new BindingSource(components);
			((ISupportInitialize)CommandStationBindingSource).BeginInit();
			((ISupportInitialize)Property_Image).BeginInit();
			SuspendLayout();
			resources.ApplyResources(this, "$this");
			CheckBoxImageList.ImageStream = (ImageListStreamer)resources.GetObject("CheckBoxImageList.ImageStream");
			RadioImageList.ImageStream = (ImageListStreamer)resources.GetObject("RadioImageList.ImageStream");
			CommandStationBindingSource.DataSource = CommandStation.Instance;
			resources.ApplyResources(Property_Image, "Property_Image");
			Property_Image.Name = "Property_Image";
			Property_Image.TabStop = false;
			resources.ApplyResources(MainGroup, "MainGroup");
			MainGroup.Name = "MainGroup";
			resources.ApplyResources(Content_Panel, "Content_Panel");
			Content_Panel.Name = "Content_Panel";
			Content_Panel.Controls.Add(Property_Image);
			Content_Panel.Controls.Add(MainGroup);
			resources.ApplyResources(Button_Panel, "Button_Panel");
			Button_Panel.Name = "Button_Panel";
			foreach (Button button in new[] { Help_Button, Apply_Button, Cancel_Button })
			{
				resources.ApplyResources(button, button == Help_Button ? "Help_Button" : button == Apply_Button ? "Apply_Button" : "Cancel_Button");
				button.FlatStyle = FlatStyle.Flat;
				Button_Panel.Controls.Add(button);
			}
			Apply_Button.Name = "Apply_Button";
			Cancel_Button.Name = "Cancel_Button";
			Help_Button.Name = "Help_Button";
			Apply_Button.Click += Apply_Button_Click;
			Cancel_Button.Click += Cancel_Button_Click;
			Help_Button.Click += Help_Button_Click;
			Controls.Add(Content_Panel);
			Controls.Add(Button_Panel);
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			Name = "PropertyForm";
			((ISupportInitialize)CommandStationBindingSource).EndInit();
			((ISupportInitialize)Property_Image).EndInit();
			ResumeLayout(false);
		}
	}
}
