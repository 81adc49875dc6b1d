/*
 * The main window: the station's picture and power state, and a label for each screen. A click
 * on a label opens its page; the pages stay alive when closed, so the log keeps its lines. Every
 * click on the loco driver or the switchboard label opens a new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SolriRo
{
	public class Module_Main : Form
	{
		private IContainer components;
		private PictureBox Config_Image;
		private OnOffPanel Power_Panel;
		private Label Power_Label;
		private IndicatorLabel USB_Label;
		private IndicatorLabel Drive_Label;
		private IndicatorLabel Switchboard_Label;
		private IndicatorLabel Feedback_Label;
		private IndicatorLabel Logging_Label;
		private IndicatorLabel Script_Label;
		private ImageList PowerImageList;

		public Module_Main()
		{
			InitializeComponent();
			CommandStation.Instance.SolriRo = this;
			Text = Program.SolriRo;
			Config_Image.Image = Program.ConfigImage;
			PowerImageList.Images.Add(Solid(Color.Red));
			PowerImageList.Images.Add(Solid(Color.LimeGreen));
			Power_Panel.ImageList = PowerImageList;
			Power_Panel.ImageIndex = 0;
			CommandStation.Instance.PowerChanged += Instance_PowerChanged;

			USB_Label.ClickForm = Keep(new USB_Props());
			Logging_Label.ClickForm = Keep(new Logging_Props());
			Feedback_Label.ClickForm = Keep(new Ext88N_Props());
			Switchboard_Label.Click += (s, e) =>
			{
				Switchboard_Props board = new Switchboard_Props();
				Control_Props.switchboards.Add(board);
				board.Show();
			};
			Drive_Label.Click += (s, e) =>
			{
				Drive_Props driver = new Drive_Props();
				Control_Props.drivers.Add(driver);
				driver.Show(this);
			};
		}

		/// <summary>The script page comes when the window exists, so a script that starts by itself can run on it.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Script_Label.ClickForm = Keep(new Script_Props());
		}

		/// <summary>Reads a settings file and sends it to the station; true when it was imported.</summary>
		/// <param name="ignore">true: a file that cannot be read is only logged; false: the user is told in a message box.</param>
		public bool ImportSettings(bool ignore, string file)
		{
			Settings settings;
			try
			{
				using (Stream stream = File.OpenRead(file))
					settings = (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
			}
			catch (Exception ex)
			{
				string error = "Cannot import " + file + ": " + (ex.InnerException ?? ex).Message;
				CommandStation.Instance.Log("[ERR] " + error);
				if (!ignore)
					MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			ReflectionExtensions.CopyFrom(CommandStation.Instance.ext88, settings.ext88);
			ReflectionExtensions.CopyFrom(CommandStation.Instance.xnet, settings.xnet);
			ReflectionExtensions.CopyFrom(CommandStation.Instance.rsbus, settings.rsbus);
			ReflectionExtensions.CopyFrom(CommandStation.Instance.s16, settings.s16);
			ReflectionExtensions.CopyFrom(CommandStation.Instance.cmd, settings.cmd);
			foreach (PropertyForm page in Pages())
				page.SaveToModuleForImport();
			return true;
		}

		/// <summary>A settings file: the station's settings models.</summary>
		public class Settings
		{
			public ext88 ext88;
			public XNET xnet;
			public RSBus rsbus;
			public S16 s16;
			public CMD cmd;
		}

		/// <summary>The pages the labels open, which the main window keeps.</summary>
		private IEnumerable<PropertyForm> Pages()
		{
			foreach (Control control in Controls)
			{
				IndicatorLabel label = control as IndicatorLabel;
				if (label != null && label.ClickForm != null)
					yield return label.ClickForm;
			}
		}

		/// <summary>Hides a page instead of closing it, so its label can show it again.</summary>
		private static PropertyForm Keep(PropertyForm page)
		{
			page.HideOnClose = true;
			return page;
		}

		private static Bitmap Solid(Color color)
		{
			Bitmap bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
				g.Clear(color);
			return bitmap;
		}

		private void Instance_PowerChanged(string sender, OnOff state)
		{
			Power_Panel.On = state == OnOff.On;
			Power_Label.Text = "Power " + (state == OnOff.On ? "ON" : "OFF");
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			CommandStation.Instance.Disconnect();
			// The program ends: kept pages close for good, so their closing code runs (the log file is closed).
			foreach (PropertyForm page in Pages())
			{
				page.HideOnClose = false;
				page.Close(true);
			}
			base.OnFormClosed(e);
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Module_Main));
			Config_Image = new PictureBox();
			Power_Panel = new OnOffPanel();
			Power_Label = new Label();
			USB_Label = new IndicatorLabel() { Name = "USB_Label" };
			Drive_Label = new IndicatorLabel() { Name = "Drive_Label" };
			Switchboard_Label = new IndicatorLabel() { Name = "Switchboard_Label" };
			Feedback_Label = new IndicatorLabel() { Name = "Feedback_Label" };
			Logging_Label = new IndicatorLabel() { Name = "Logging_Label" };
			Script_Label = new IndicatorLabel() { Name = "Script_Label" };
			PowerImageList = new ImageList(components);
			((ISupportInitialize)Config_Image).BeginInit();
			SuspendLayout();
			resources.ApplyResources(this, "$this");
			resources.ApplyResources(Config_Image, "Config_Image");
			Config_Image.Name = "Config_Image";
			resources.ApplyResources(Power_Panel, "Power_Panel");
			Power_Panel.Name = "Power_Panel";
			Power_Panel.BackgroundImageLayout = ImageLayout.Stretch;
			resources.ApplyResources(Power_Label, "Power_Label");
			Power_Label.Name = "Power_Label";
			foreach (IndicatorLabel label in new[] { USB_Label, Drive_Label, Switchboard_Label, Feedback_Label, Logging_Label, Script_Label })
			{
				resources.ApplyResources(label, label.Name);
				Controls.Add(label);
			}
			Controls.Add(Config_Image);
			Controls.Add(Power_Panel);
			Controls.Add(Power_Label);
			Name = "Module_Main";
			((ISupportInitialize)Config_Image).EndInit();
			ResumeLayout(false);
		}
	}
}
