/*
 * A user control that shows one turnout or signal address on a layout panel and sends its commands
 * through the shared CommandStation singleton. It follows that station's TurnoutChanged and
 * AspectChanged events and shows the state in one of three modes: close/throw buttons, a numeric
 * aspect entry, or aspect pictures picked from a drop-down grid. The per-aspect pictures come from
 * AspectConfig entries held in a ButtonPanelConfig. The Config getter refreshes that object from
 * the live control, and DoConfig edits a deep copy in a dialog and assigns it back only on OK.
 * While the station reports IsDR, every aspect feature is off and Mode reads as Turnouts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Media;

namespace SolriRo {
   [Serializable]
   public class AspectConfig {
      /// <summary>
      /// Paths start as empty strings rather than null, because TurnoutButtons.Aspect calls Trim on
      /// the blink paths of any entry it matches.
      /// </summary>
      public AspectConfig() {
         SteadyImage = String.Empty;
         BlinkOffImage = String.Empty;
         BlinkOnImage = String.Empty;
      }
      /// <summary>
      /// Copies each field one by one. ButtonPanelConfig uses this so that every config owns its
      /// own entries.
      /// </summary>
      public AspectConfig(AspectConfig other) {
         Aspect = other.Aspect;
         SteadyImage = other.SteadyImage;
         BlinkOffImage = other.BlinkOffImage;
         BlinkOnImage = other.BlinkOnImage;
      }
      public decimal Aspect { get; set; }
      public String SteadyImage { get; set; }
      public String BlinkOffImage { get; set; }
      public String BlinkOnImage { get; set; }
   }

   /// <summary>
   /// Settings for one panel. Address is 1-based: TurnoutButtons.Config writes Turnout + 1 into it.
   /// </summary>
   [Serializable]
   public class ButtonPanelConfig {
      public ButtonPanelConfig() {
         Mode = Modes.Turnouts;
         Decoder = Decoders.Signal;
         Address = 1;
      }

      public ButtonPanelConfig(ButtonPanelConfig other) {
         Mode = other.Mode;
         Decoder = other.Decoder;
         Address = other.Address;
         // This goes through the Aspects setter, which deep-copies each entry, so edits made to
         // this copy in a dialog leave the source entries untouched.
         Aspects = other.Aspects;
      }
      public Modes Mode { get; set; }
      public Decoders Decoder { get; set; }
      public decimal Address { get; set; }
      private List<AspectConfig> _aspects = new List<AspectConfig>();
      public List<AspectConfig> Aspects { 
         get { return _aspects; }
         set { 
            _aspects.Clear();
            if (value != null) {
               // A null value leaves the list empty; otherwise each entry is cloned with the copy
               // constructor.
               foreach (AspectConfig config in value) _aspects.Add(new AspectConfig(config));
            }
         }
      }
   }
   public class TurnoutButtons : UserControl {
      /// <summary>
      /// Static, so every panel shares one player for press sounds and one for release sounds.
      /// </summary>
      public static System.Media.SoundPlayer clickPlayer = new System.Media.SoundPlayer(global::SolriRo.Properties.Resources.click);
      public static System.Media.SoundPlayer clickUpPlayer = new System.Media.SoundPlayer(global::SolriRo.Properties.Resources.click_up);
      /// <summary>
      /// Read again on every access, so a change in the station's IsDR takes effect without
      /// reassigning Mode.
      /// </summary>
      private bool canAspects { get { return !CommandStation.Instance.IsDR; } }

      /// <summary>
      /// The two frames the blink timer alternates; blinking runs only when both are non-null.
      /// </summary>
      private Image blinkOnImage;
      private Image blinkOffImage;
      private Panel buttonPanel;
      private RadioButton Throw_Button;
      private ImageList turnoutImages;
      private RadioButton Close_Button;
      private Label TurnoutLabel;
      private NumericUpDown Aspect_Number;
      private ToolStripMenuItem turnoutButtonsToolStripMenuItem;
      private ToolStripMenuItem aspectNumberToolStripMenuItem;
      private ToolStripMenuItem aspectPicturesToolStripMenuItem;
      private ToolStripMenuItem configureToolStripMenuItem;
      private PictureBox Aspect_Box;
      private Timer blinkTimer;
      public ContextMenuStrip contextMenu;
      private IContainer components = null;

      /// <summary>
      /// Tells which frame is showing. The Aspect setter resets it to false together with the off
      /// frame.
      /// </summary>
      private bool blinkOn = true;

      /// <summary>
      /// Drop-down grid of aspect pictures, rebuilt on each left click on Aspect_Box.
      /// </summary>
      public ToolStripDropDown AspectPicker = new ToolStripDropDown();
      public TurnoutButtons() {
         InitializeComponent();

         AspectPicker.LayoutStyle = ToolStripLayoutStyle.Table;
         AspectPicker.ImageScalingSize = new System.Drawing.Size(33, 85);
         AspectPicker.ItemClicked += AspectPicker_ItemClicked;
         AspectPicker.Closed += AspectPicker_Closed;
         blinkTimer.Tick += BlinkTimer_Tick;
         // Subscribes to the singleton's events; Dispose removes these handlers again so the
         // singleton stops calling this control.
         CommandStation.Instance.TurnoutChanged += Instance_TurnoutChanged;
         CommandStation.Instance.AspectChanged += Instance_AspectChanged;
      }

      /// <summary>
      /// Each tick stops the timer and shows the other frame. It rearms at 400 ms only for
      /// non-pulse decoders, so a switch decoder gets a single change: off frame first, then the on
      /// frame stays after one interval.
      /// </summary>
      private void BlinkTimer_Tick(object sender, EventArgs e) {

         blinkTimer.Stop();
         blinkTimer.Enabled = false;
         blinkOn = !blinkOn;
         if (blinkOnImage != null && blinkOffImage != null) Aspect_Box.Image = blinkOn ? blinkOnImage : blinkOffImage;
         if (!IsPulse) {
            blinkTimer.Enabled = true;
            blinkTimer.Interval = 400;
            blinkTimer.Start();
         }
      }
      /// <summary>
      /// Any load failure, an empty path included, gives null, and callers treat null as no
      /// picture.
      /// </summary>
      private Image LoadImage(string image) {
         try {
            return new Bitmap(image);
         } catch (Exception) {
            return null;
         }
      }

      /// <summary>
      /// Walks up the parents to the nearest ToolStripDropDown that hosts this control and stops
      /// there; it does nothing if there is none. Passing false keeps that host open while a menu,
      /// picker or dialog of this control has focus; passing true restores auto-close and shows the
      /// host again.
      /// </summary>
      private void DropDownParentAutoClose(bool autoClose) {
         for (Control parent = Parent; parent != null; parent = parent.Parent) {
            if (parent is ToolStripDropDown) {
               ToolStripDropDown dropDown = parent as ToolStripDropDown;
               dropDown.AutoClose = autoClose;
               if (autoClose) dropDown.Show();
               return;
            }
         }
      }
      /// <summary>
      /// Same search, but it closes the host, for when the config dialog returns No.
      /// </summary>
      private void DropDownParentHide() {
         for (Control parent = Parent; parent != null; parent = parent.Parent) {
            if (parent is ToolStripDropDown) {
               ToolStripDropDown dropDown = parent as ToolStripDropDown;
               dropDown.AutoClose = true;
               dropDown.Hide();
               return;
            }
         }
      }
      protected override void OnLoad(EventArgs e) {
         base.OnLoad(e);
         // Reassigning runs the setter so the picture, number box and blink timer match the stored
         // aspect once the control is loaded.
         Aspect = Aspect;
      }
      private void Instance_AspectChanged(string sender, int turnout, int aspect) {
         // An aspect report for this address turns a panel that is in turnout mode into number
         // mode; picture mode is kept.
         if (turnout == Turnout) {
            if (Mode == Modes.Turnouts) Mode = Modes.AspectNumber;
            Aspect = aspect;
         }
      }

      private void Instance_TurnoutChanged(string sender, int turnout, ThrownClosed state, OnOff output) {
         if (turnout == Turnout) {
            // State sets the radio checks, whose CheckedChanged handlers pick the images; Output
            // then changes images only if the output differs.
            State = state;
            Output = output;
         }
      }

      private decimal _turnout = 0;
      /// <summary>
      /// Zero-based, and sent as is in commands; the label shows it 1-based, so Turnout 0 reads
      /// "1".
      /// </summary>
      public decimal Turnout {
         get { return _turnout; }
         set {
            _turnout = value;
            TurnoutLabel.Text = (value + 1).ToString();
         }
      }

      private decimal _Aspect = 0;
      /// <summary>
      /// Stores the value and mirrors it into Aspect_Number, then uses the first AspectConfig whose
      /// Aspect matches. A steady picture is shown, or the off frame with the blink timer started
      /// when both blink paths load. It returns after the first match.
      /// </summary>
      public decimal Aspect {
         get { return _Aspect; }
         set {
            _Aspect = Aspect_Number.Value = value;
            try {
               bool again;
               do {
                  again = false;
                  foreach (AspectConfig config in Aspects) {
                     if (config.Aspect == value) {
                        string image = config.SteadyImage;
                        // When the steady path is empty and both blink paths are equal, both empty
                        // included, that blink path is tried as the steady picture.
                        if (String.IsNullOrEmpty(image) && config.BlinkOnImage == config.BlinkOffImage) image = config.BlinkOnImage;
                        Aspect_Box.Image = LoadImage(image);
                        blinkOnImage = String.IsNullOrEmpty(config.BlinkOnImage.Trim()) ? null : LoadImage(config.BlinkOnImage);
                        blinkOffImage = String.IsNullOrEmpty(config.BlinkOffImage.Trim()) ? null : LoadImage(config.BlinkOffImage);
                        blinkTimer.Enabled = blinkOnImage != null && blinkOffImage != null;
                        if (blinkTimer.Enabled) {
                           Aspect_Box.Image = blinkOffImage;
                           // Switch decoders use the low seven bits of the aspect times 100 ms, so
                           // aspect 133 gives 133 & 0x7f = 5, which is 500 ms. Low bits of zero
                           // give an interval below the timer's minimum of 1, which throws into
                           // the log below. Other decoders use 400 ms.
                           blinkTimer.Interval = IsPulse  ? (((int)config.Aspect & 0x7f) * 100) : 400;
                           blinkOn = false;
                           blinkTimer.Start();
                        }
                        return;
                     }
                  }
                  // Aspect 0 with no entry of its own retries once with the first entry's aspect,
                  // which always matches on that pass. _Aspect and the number box stay 0.
                  if (value == 0 && Aspects.Count != 0) {
                     again = true;
                     value = Aspects[0].Aspect;
                  }
               } while (again);
               // Shown only when entries exist and none matched; with no entries the picture stays
               // as it was.
               if (Aspects.Count != 0) Aspect_Box.Image = global::SolriRo.Properties.Resources.MissingAspect;
            } catch (Exception ex) {
               // Exceptions are logged, not rethrown, so OnLoad and the station event handlers go
               // on.
               CommandStation.Instance.Log("Aspect Setting error: " + ex.ToString());
            }
         }
      }
      private bool IsPulse => Config.Decoder == Decoders.Switch;

      private OnOff _output = OnOff.Off;
      /// <summary>
      /// Acts only on a change. A checked close button shows 4 when On and 1 when Off, and 0 when
      /// unchecked. A checked throw button shows 5 or 3, and 2 when unchecked. Index 6 on the throw
      /// button is left in place.
      /// </summary>
      public OnOff Output {
         get { return _output; }
         set {
            if (_output != value) {
               _output = value;
               Close_Button.ImageIndex = Close_Button.Checked ? (Output == OnOff.On ? 4 : 1) : 0;
               if (Throw_Button.ImageIndex != 6) Throw_Button.ImageIndex = Throw_Button.Checked ? (Output == OnOff.On ? 5 : 3) : 2;
            }
         }
      }
      private ThrownClosed _state = ThrownClosed.Closed;
      /// <summary>
      /// Always sets both checks, even for the same value; the CheckedChanged handlers then
      /// recompute the images.
      /// </summary>
      public ThrownClosed State {
         get { return _state; }
         set {
            _state = value;
            Close_Button.Checked = _state == ThrownClosed.Closed;
            Throw_Button.Checked = _state == ThrownClosed.Thrown;
         }
      }
      /// <summary>
      /// The setter copies references, so the AspectConfig objects are shared with the list it was
      /// given; null clears the list. The designer does not serialize this property.
      /// </summary>
      private List<AspectConfig> _aspects = new List<AspectConfig>();
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public List<AspectConfig> Aspects {
         get { return _aspects; }
         set {
            _aspects.Clear();
            if (value != null) _aspects.AddRange(value);
         }
      }

      private Modes _mode = Modes.Turnouts;
      public Modes Mode {
         // When aspects are unavailable the getter reports Turnouts, while _mode keeps the stored
         // value.
         get { return canAspects ? _mode : Modes.Turnouts; }
         set {
            _mode = value;
            switch (_mode) {
            case Modes.Turnouts:
               turnoutButtonsToolStripMenuItem.Checked = true;
               aspectNumberToolStripMenuItem.Checked = false;
               aspectPicturesToolStripMenuItem.Checked = false;
               Close_Button.Visible = true;
               Throw_Button.Visible = true;
               Aspect_Number.Visible = false;
               Aspect_Box.Visible = false;
               // Index 2 is the unchecked throw picture, set whatever the check state is.
               Throw_Button.ImageIndex = 2;
               break;
            case Modes.AspectNumber:
               turnoutButtonsToolStripMenuItem.Checked = false;
               aspectNumberToolStripMenuItem.Checked = true;
               aspectPicturesToolStripMenuItem.Checked = false;
               Close_Button.Visible = false;
               Throw_Button.Visible = true;
               Aspect_Number.Visible = true;
               Aspect_Box.Visible = false;
               // Index 6 is also the marker that Output, Throw_CheckedChanged and the throw mouse
               // handlers test: it makes the throw button send the aspect number and keeps state
               // pictures from replacing it.
               Throw_Button.ImageIndex = 6;
               break;
            case Modes.Images:
               turnoutButtonsToolStripMenuItem.Checked = false;
               aspectNumberToolStripMenuItem.Checked = false;
               aspectPicturesToolStripMenuItem.Checked = true;
               Close_Button.Visible = false;
               Throw_Button.Visible = false;
               Aspect_Number.Visible = false;
               Aspect_Box.Visible = true;
               break;
            }
         }
      }
      private ButtonPanelConfig _config = new ButtonPanelConfig();
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public ButtonPanelConfig Config {
         // Copies Turnout + 1, Mode and Aspects into the same instance before returning it.
         // Decoder is not refreshed and keeps the last assigned value. Callers that need an
         // independent copy use the copy constructor, as DoConfig does.
         get {
            _config.Address = Turnout + 1;
            _config.Mode = Mode;
            _config.Aspects = Aspects;
            return _config;
         }
         set {
            // Null resets the stored config and blanks the picture but leaves Turnout, Mode and
            // Aspects as they were.
            if (value == null) {
               _config = new ButtonPanelConfig();
               Aspect_Box.Image = global::SolriRo.Properties.Resources.EmptyAspect;
               blinkOnImage = null;
               blinkOffImage = null;
            } else {
               // The given instance is kept, not copied; Address 1 becomes Turnout 0.
               _config = value;
               Turnout = _config.Address - 1;
               Mode = _config.Mode;
               Aspects = _config.Aspects;
            }
         }
      }
      private void Close_CheckChanged(object sender, EventArgs e) {
         // Same mapping of index to check and output as in Output.
         Close_Button.ImageIndex = Close_Button.Checked ? (Output == OnOff.On ? 4 : 1) : 0;
      }
      private void Throw_CheckedChanged(object sender, EventArgs e) {
         if (Throw_Button.ImageIndex != 6) Throw_Button.ImageIndex = Throw_Button.Checked ? (Output == OnOff.On ? 5 : 3) : 2;
      }
      private void Throw_Button_MouseDown(object sender, MouseEventArgs e) {
         if (e.Button == MouseButtons.Left) {
            clickPlayer.Play();
            if (Throw_Button.ImageIndex != 6) CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "T: " + Turnout.ToString() + " /*", "[DEM]");
            else CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "T: " + Turnout.ToString() + " " + Aspect.ToString(), "[DEM]");
         }
      }
      private void Throw_Button_MouseUp(object sender, MouseEventArgs e) {
         if (e.Button == MouseButtons.Left) {
            clickUpPlayer.Play();
            if (Throw_Button.ImageIndex != 6) CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "T: " + Turnout.ToString() + " //", "[DEM]");
         }
      }

      /// <summary>
      /// Sends " |*" on press; the matching release below sends " ||".
      /// </summary>
      private void Close_Button_MouseDown(object sender, MouseEventArgs e) {
         if (e.Button == MouseButtons.Left) {
            clickPlayer.Play();
            CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "T: " + Turnout.ToString() + " |*", "[DEM]");
         }
      }
      private void Close_Button_MouseUp(object sender, MouseEventArgs e) {
         if (e.Button == MouseButtons.Left) {
            clickUpPlayer.Play();
            CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "T: " + Turnout.ToString() + " ||", "[DEM]");
         }
      }
      /// <summary>
      /// Sends the current Aspect, which Aspect_Number_ValueChanged keeps in step while the box is
      /// visible.
      /// </summary>
      private void Aspect_Number_KeyUp(object sender, KeyEventArgs e) {
         if (e.KeyCode == Keys.Return) {
            CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "T: " + Turnout.ToString() + " " + Aspect.ToString(), "[DEM]");
            e.Handled = true;
         }
      }
      private void turnoutButtonsToolStripMenuItem_Click(object sender, EventArgs e) {
         Mode = Modes.Turnouts;
      }

      private void aspectNumberToolStripMenuItem_Click(object sender, EventArgs e) {
         Mode = Modes.AspectNumber;
      }

      private void aspectPicturesToolStripMenuItem_Click(object sender, EventArgs e) {
         Mode = Modes.Images;
         // Reassigning loads the picture and blink timer for the current aspect now that the box
         // is visible.
         Aspect = Aspect;
      }
      public event EventHandler ConfigSaved;

      /// <summary>
      /// Edits a deep copy in the modal Aspect_Props dialog while keeping any hosting drop-down
      /// open. On OK the copy becomes the stored config and ConfigSaved is raised. No closes the
      /// host; any other result restores and shows it again.
      /// </summary>
      public void DoConfig() {
         ButtonPanelConfig config = new ButtonPanelConfig(Config);
         DropDownParentAutoClose(false);
         DialogResult result = new Aspect_Props(config).ShowDialog(this);
         if (result == DialogResult.OK) {
            Config = config;
            if (ConfigSaved != null) ConfigSaved(this, EventArgs.Empty);
            // Only the first entry decides whether to switch to picture mode.
            if (config.Aspects.Count != 0 && !String.IsNullOrEmpty(config.Aspects[0].SteadyImage)) {
               Mode = Modes.Images;
               Aspect = Aspect;
            }
         }
         if (result == DialogResult.No) DropDownParentHide();
         else DropDownParentAutoClose(true);
      }

      private void configureToolStripMenuItem_Click(object sender, EventArgs e) {
         DoConfig();
      }

      private void TurnoutLabel_MouseDoubleClick(object sender, MouseEventArgs e) {
         // The label opens configuration only while aspects are available.
         if (canAspects) configureToolStripMenuItem_Click(sender, EventArgs.Empty);
      }

      /// <summary>
      /// Rebuilds the grid on each click: 4 columns for up to 12 entries, 6 for up to 18, 8 beyond,
      /// with rows added as needed, so 15 entries give 6 columns and 3 rows. The current aspect is
      /// highlighted.
      /// </summary>
      private void Aspect_Box_MouseDown(object sender, MouseEventArgs e) {
         if (canAspects && e.Button == MouseButtons.Left) {
            AspectPicker.Items.Clear();
            if (Aspects.Count <= 12) (AspectPicker.LayoutSettings as TableLayoutSettings).ColumnCount = 4;
            else if (Aspects.Count <= 18) (AspectPicker.LayoutSettings as TableLayoutSettings).ColumnCount = 6;
            else if (Aspects.Count > 18) (AspectPicker.LayoutSettings as TableLayoutSettings).ColumnCount = 8;
            (AspectPicker.LayoutSettings as TableLayoutSettings).GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            foreach (AspectConfig aspectConfig in Aspects) {
               try {
                  // Entries that have only blink pictures (steady empty, blink-off set) are left
                  // out; an entry with neither gets the MissingAspect picture.
                  if (!String.IsNullOrEmpty(aspectConfig.SteadyImage) || String.IsNullOrEmpty(aspectConfig.BlinkOffImage))
                     AspectPicker.Items.Add(new ToolStripMenuItem { DisplayStyle = ToolStripItemDisplayStyle.Image, Image = !String.IsNullOrEmpty(aspectConfig.SteadyImage) ? new Bitmap(aspectConfig.SteadyImage) : global::SolriRo.Properties.Resources.MissingAspect, Tag = aspectConfig, BackColor = aspectConfig.Aspect == Aspect ? Color.LightSkyBlue : BackColor });
               } catch (Exception ex) {
                  // A picture that fails to load is reported and skipped, and the other entries
                  // are still added.
                  MessageBox.Show(this, "Cannot load: " + aspectConfig.SteadyImage + "\n\n" + ex.Message, "IB 3");
               }
            }
            DropDownParentAutoClose(false);
            AspectPicker.Show(MousePosition);
         }
      }

      private void AspectPicker_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
         clickPlayer.Play();
         // The Tag holds the AspectConfig the item was built from; the setter refreshes the
         // picture before the command is sent.
         Aspect = (e.ClickedItem.Tag as AspectConfig).Aspect;
         CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "T: " + Turnout.ToString() + " " + Aspect.ToString(), "[DEM]");
         // The 50 ms pause separates the press sound from the release sound.
         CommandStation.Delay(50);
         clickUpPlayer.Play();
      }

      private void AspectPicker_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
         // Gives back the auto-close that Aspect_Box_MouseDown turned off.
         DropDownParentAutoClose(true);
      }

      private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
         // Cancelling keeps every mode switch out of reach while aspects are unavailable; the
         // pictures item needs at least one entry.
         if (!canAspects) e.Cancel = true;
         else {
            DropDownParentAutoClose(false);
            aspectPicturesToolStripMenuItem.Enabled = Aspects.Count != 0;
         }
      }

      private void contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
         DropDownParentAutoClose(true);
      }

      private void Aspect_Number_ValueChanged(object sender, EventArgs e) {
         // Writes only the backing field, not the setter, so typing neither reloads pictures nor
         // writes back into the box.
         if (Aspect_Number.Visible) _Aspect = Aspect_Number.Value;
      }

      /// <summary>
      /// The station handlers are removed only when disposing is true.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing && components != null) {
            components.Dispose();
         }
         if (disposing) {
            CommandStation.Instance.TurnoutChanged -= Instance_TurnoutChanged;
            CommandStation.Instance.AspectChanged -= Instance_AspectChanged;
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Builds the child controls. Close_Button starts checked, in line with the default Closed
      /// state, and Aspect_Box starts with the EmptyAspect picture.
      /// </summary>
      private void InitializeComponent() {
         components = new Container();
         ComponentResourceManager resources = new ComponentResourceManager(typeof(TurnoutButtons));
         buttonPanel = new Panel();
         Aspect_Number = new NumericUpDown();
         Throw_Button = new RadioButton();
         turnoutImages = new ImageList(components);
         Close_Button = new RadioButton();
         Aspect_Box = new PictureBox();
         TurnoutLabel = new Label();
         contextMenu = new ContextMenuStrip(components);
         turnoutButtonsToolStripMenuItem = new ToolStripMenuItem();
         aspectNumberToolStripMenuItem = new ToolStripMenuItem();
         aspectPicturesToolStripMenuItem = new ToolStripMenuItem();
         configureToolStripMenuItem = new ToolStripMenuItem();
         blinkTimer = new Timer(components);
         buttonPanel.SuspendLayout();
         ((ISupportInitialize)Aspect_Number).BeginInit();
         ((ISupportInitialize)Aspect_Box).BeginInit();
         contextMenu.SuspendLayout();
         SuspendLayout();
         // buttonPanel
         buttonPanel.Controls.Add(Aspect_Number);
         buttonPanel.Controls.Add(Throw_Button);
         buttonPanel.Controls.Add(Close_Button);
         buttonPanel.Controls.Add(Aspect_Box);
         resources.ApplyResources(buttonPanel, "buttonPanel");
         buttonPanel.Name = "buttonPanel";
         // Aspect_Number
         resources.ApplyResources(Aspect_Number, "Aspect_Number");
         Aspect_Number.Maximum = 255;
         Aspect_Number.Name = "Aspect_Number";
         Aspect_Number.ValueChanged += Aspect_Number_ValueChanged;
         // Return reaches the handler as a key press: Mono's NumericUpDown raises no KeyUp, and its value is current by then.
         Aspect_Number.KeyPress += (s, e) => { if (e.KeyChar == '\r') Aspect_Number_KeyUp(s, new KeyEventArgs(Keys.Return)); };
         // Throw_Button
         resources.ApplyResources(Throw_Button, "Throw_Button");
         Throw_Button.Cursor = Cursors.Hand;
         Throw_Button.FlatAppearance.BorderSize = 0;
         Throw_Button.FlatAppearance.CheckedBackColor = Color.Transparent;
         Throw_Button.FlatAppearance.MouseDownBackColor = Color.Transparent;
         Throw_Button.FlatAppearance.MouseOverBackColor = Color.FromArgb(229, 241, 251);
         Throw_Button.ForeColor = Color.Silver;
         Throw_Button.ImageList = turnoutImages;
         Throw_Button.Name = "Throw_Button";
         Throw_Button.UseVisualStyleBackColor = true;
         Throw_Button.CheckedChanged += Throw_CheckedChanged;
         Throw_Button.MouseDown += Throw_Button_MouseDown;
         Throw_Button.MouseUp += Throw_Button_MouseUp;
         // turnoutImages
         turnoutImages.ImageStream = (ImageListStreamer)resources.GetObject("turnoutImages.ImageStream");
         turnoutImages.TransparentColor = Color.Transparent;
         turnoutImages.Images.SetKeyName(0, "rectangle_dark_green.png");
         turnoutImages.Images.SetKeyName(1, "rectangle_green.png");
         turnoutImages.Images.SetKeyName(2, "rectangle_dark_stop_red.png");
         turnoutImages.Images.SetKeyName(3, "rectangle_stop_red.png");
         turnoutImages.Images.SetKeyName(4, "rectangle_green-active.png");
         turnoutImages.Images.SetKeyName(5, "rectangle_stop_red-active.png");
         turnoutImages.Images.SetKeyName(6, "rectangle_stop.png");
         // Close_Button
         resources.ApplyResources(Close_Button, "Close_Button");
         Close_Button.Checked = true;
         Close_Button.Cursor = Cursors.Hand;
         Close_Button.FlatAppearance.BorderSize = 0;
         Close_Button.FlatAppearance.CheckedBackColor = Color.Transparent;
         Close_Button.FlatAppearance.MouseDownBackColor = Color.Transparent;
         Close_Button.FlatAppearance.MouseOverBackColor = Color.FromArgb(229, 241, 251);
         Close_Button.ForeColor = Color.Silver;
         Close_Button.ImageList = turnoutImages;
         Close_Button.Name = "Close_Button";
         Close_Button.TabStop = true;
         Close_Button.UseVisualStyleBackColor = true;
         Close_Button.CheckedChanged += Close_CheckChanged;
         Close_Button.MouseDown += Close_Button_MouseDown;
         Close_Button.MouseUp += Close_Button_MouseUp;
         // Aspect_Box
         Aspect_Box.Cursor = Cursors.Hand;
         Aspect_Box.Image = global::SolriRo.Properties.Resources.EmptyAspect;
         resources.ApplyResources(Aspect_Box, "Aspect_Box");
         Aspect_Box.Name = "Aspect_Box";
         Aspect_Box.TabStop = false;
         Aspect_Box.MouseDown += Aspect_Box_MouseDown;
         // TurnoutLabel
         TurnoutLabel.BackColor = Color.WhiteSmoke;
         resources.ApplyResources(TurnoutLabel, "TurnoutLabel");
         TurnoutLabel.Name = "TurnoutLabel";
         TurnoutLabel.MouseDoubleClick += TurnoutLabel_MouseDoubleClick;
         // contextMenu
         resources.ApplyResources(contextMenu, "contextMenu");
         contextMenu.ImageScalingSize = new Size(20, 20);
         contextMenu.Items.AddRange(new ToolStripItem[] {
            turnoutButtonsToolStripMenuItem,
            aspectNumberToolStripMenuItem,
            aspectPicturesToolStripMenuItem,
            configureToolStripMenuItem});
         contextMenu.Name = "contextMenu";
         contextMenu.ShowCheckMargin = true;
         contextMenu.ShowImageMargin = false;
         contextMenu.Closed += contextMenu_Closed;
         contextMenu.Opening += contextMenu_Opening;
         // turnoutButtonsToolStripMenuItem
         turnoutButtonsToolStripMenuItem.Checked = true;
         turnoutButtonsToolStripMenuItem.CheckState = CheckState.Checked;
         turnoutButtonsToolStripMenuItem.Name = "turnoutButtonsToolStripMenuItem";
         resources.ApplyResources(turnoutButtonsToolStripMenuItem, "turnoutButtonsToolStripMenuItem");
         turnoutButtonsToolStripMenuItem.Click += turnoutButtonsToolStripMenuItem_Click;
         // aspectNumberToolStripMenuItem
         aspectNumberToolStripMenuItem.Name = "aspectNumberToolStripMenuItem";
         resources.ApplyResources(aspectNumberToolStripMenuItem, "aspectNumberToolStripMenuItem");
         aspectNumberToolStripMenuItem.Click += aspectNumberToolStripMenuItem_Click;
         // aspectPicturesToolStripMenuItem
         aspectPicturesToolStripMenuItem.Name = "aspectPicturesToolStripMenuItem";
         resources.ApplyResources(aspectPicturesToolStripMenuItem, "aspectPicturesToolStripMenuItem");
         aspectPicturesToolStripMenuItem.Click += aspectPicturesToolStripMenuItem_Click;
         // configureToolStripMenuItem
         configureToolStripMenuItem.Name = "configureToolStripMenuItem";
         resources.ApplyResources(configureToolStripMenuItem, "configureToolStripMenuItem");
         configureToolStripMenuItem.Click += configureToolStripMenuItem_Click;
         // blinkTimer
         blinkTimer.Interval = 400;
         // TurnoutButtons
         resources.ApplyResources(this, "$this");
         AutoScaleMode = AutoScaleMode.Font;
         BackColor = Color.Transparent;
         ContextMenuStrip = contextMenu;
         Controls.Add(TurnoutLabel);
         Controls.Add(buttonPanel);
         Name = "TurnoutButtons";
         buttonPanel.ResumeLayout(false);
         ((ISupportInitialize)Aspect_Number).EndInit();
         ((ISupportInitialize)Aspect_Box).EndInit();
         contextMenu.ResumeLayout(false);
         ResumeLayout(false);
      }
   }
}
