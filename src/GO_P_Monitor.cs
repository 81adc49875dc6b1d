/*
 * Windows Forms controls for a panel display. A radio button blinks its image while the command
 * station's emergency state is on. Hover buttons, labels and value panels record the first
 * location and size they are given. IndicatorLabel can clip itself to a slanted shape and opens a
 * PropertyForm beside itself when clicked. ValuePanel shows the image at ImageIndex + Value from
 * an ImageList, and the on/off subclasses drive Value from blink and flash timers or from mouse
 * presses.
 */
using System;
using System.ComponentModel;
using SolriRo;

namespace SolriRo
{
  /// <summary>
  /// Images are used in pairs: an even ImageIndex and the odd index after it, toggled by bit 0.
  /// </summary>
  public class GO_RadioButton : System.Windows.Forms.RadioButton
  {
    /// <summary>
    /// True only while the last emergency event reported On, because that event is the only thing
    /// that enables the timer.
    /// </summary>
    public bool Blinking { get { return blinkTimer.Enabled; } }
    private System.Windows.Forms.Timer blinkTimer = new System.Windows.Forms.Timer();
    public GO_RadioButton()
    {
      blinkTimer.Interval = 200;
      blinkTimer.Tick += new EventHandler(BlinkTimer_Tick);
      // Subscribes to the shared CommandStation instance, so Dispose must unsubscribe or the
      // singleton keeps this control alive.
      CommandStation.Instance.EmergencyChanged += new CommandStation.EmergencyEventHandler(Instance_EmergencyChanged);
    }
    private void BlinkTimer_Tick(object sender, EventArgs e)
    {
      // Unchecked buttons are not toggled, so only the selected button flashes, e.g. ImageIndex 4,
      // 5, 4, 5 every 200 ms.
      if(this.Checked)
      {
        if((this.ImageIndex & 0x1) == 0x1)
          this.ImageIndex &= ~0x1;
        else
          this.ImageIndex |= 0x1;
      }
    }
    private void Instance_EmergencyChanged(string sender, OnOff state)
    {
      // The timer runs while the state is On. The image is then forced to the odd index if checked
      // and the even one if not, so a checked button ends on its odd image after the emergency
      // ends.
      blinkTimer.Enabled = (state == OnOff.On);
      if(this.Checked)
        this.ImageIndex |= 0x1;
      else
        this.ImageIndex &= ~0x1;
    }
    protected override void Dispose(bool disposing)
    {
      if(disposing)
      {
        // A new delegate with the same target and method compares equal, so this removes the
        // handler added in the constructor.
        CommandStation.Instance.EmergencyChanged -= new CommandStation.EmergencyEventHandler(Instance_EmergencyChanged);
        blinkTimer.Dispose();
      }
      base.Dispose(disposing);
    }
  }

  public class HoverButton : System.Windows.Forms.Button
  {
    /// <summary>
    /// Null until the first Move event, then fixed. Later moves never overwrite it, so it keeps the
    /// first position the control was given.
    /// </summary>
    public System.Drawing.Point? orgLocation;
    /// <summary>
    /// Captured once on the first SizeChanged, like orgLocation.
    /// </summary>
    public System.Drawing.Size? orgSize;
    public HoverButton()
    {
      this.Cursor = System.Windows.Forms.Cursors.Hand;
      // Half-transparent yellow (alpha 128).
      this.BackColor = System.Drawing.Color.FromArgb(128, 255, 255, 0);
      this.AutoSize = false;
      this.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.Move += new EventHandler(OnMove);
      this.SizeChanged += new EventHandler(OnSizeChanged);
    }

    private void OnSizeChanged(object sender, EventArgs e)
    {
      if(!orgSize.HasValue)
        orgSize = this.Size;
    }

    private void OnMove(object sender, EventArgs e)
    {
      if(!orgLocation.HasValue)
        orgLocation = this.Location;
    }
  }
  public class AutoLabel : System.Windows.Forms.Label
  {
    public System.Drawing.Point? orgLocation;
    public System.Drawing.Size? orgSize;
    public int? orgSkew;
    public float? orgFSize;
    public AutoLabel()
    {
      this.AutoSize = false;
      this.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.Move += new EventHandler(OnMove);
      this.SizeChanged += new EventHandler(OnSizeChanged);
    }

    private void OnSizeChanged(object sender, EventArgs e)
    {
      if(!orgSize.HasValue)
      {
        orgSize = this.Size;
        // The font size is captured together with the first size, so both describe the same
        // starting state.
        orgFSize = this.Font.Size;
      }
    }

    private void OnMove(object sender, EventArgs e)
    {
      if(!orgLocation.HasValue)
        orgLocation = this.Location;
    }
  }
  public class IndicatorLabel : System.Windows.Forms.Label
  {
    public System.Drawing.Point? orgLocation;
    public System.Drawing.Size? orgSize;
    public int? orgSkew;

    private int _skew = 0;
    /// <summary>
    /// Form opened by OnClick. Its visibility drives the background alpha through
    /// _clickForm_VisibleChanged.
    /// </summary>
    private PropertyForm _clickForm = null;
    /// <summary>
    /// Background restored on mouse leave: alpha 192 while the ClickForm is visible, 128 otherwise.
    /// </summary>
    private System.Drawing.Color _leaveColor = System.Drawing.Color.FromArgb(128, 0, 255, 0);
    public IndicatorLabel()
    {
      this.Cursor = System.Windows.Forms.Cursors.Hand;
      this.BackColor = System.Drawing.Color.FromArgb(128, 0, 255, 0);
      this.AutoSize = false;
      this.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.MouseEnter += new EventHandler(OnMouseEnter);
      this.MouseLeave += new EventHandler(OnMouseLeave);
      this.Move += new EventHandler(OnMove);
      this.SizeChanged += new EventHandler(OnSizeChanged);
      this.Click += new EventHandler(OnClick);
    }
    
    public virtual void OnClick(object sender, EventArgs e)
    {
      // Without a ClickForm a click does nothing.
      if(ClickForm == null)
        return;
      System.Drawing.Rectangle wa = System.Windows.Forms.Screen.GetWorkingArea(this.Parent);
      // Location is in the parent's client coordinates, so the parent converts it to screen
      // coordinates.
      System.Drawing.Point p = this.Parent.PointToScreen(this.Location);
      // The form opens at the label's top-left corner but is shifted left if it would pass the
      // working area's right edge. E.g. wa.Right 1920, p.X 1800, width 300 gives x = 1620. Only
      // the right and bottom edges are checked.
      int x = p.X + ClickForm.Size.Width < wa.Right ? p.X : wa.Right - ClickForm.Size.Width;
      int y = p.Y + ClickForm.Size.Height < wa.Bottom ? p.Y : wa.Bottom - ClickForm.Size.Height;
      // Hiding first lets Show reopen an already open form at the new manual position.
      ClickForm.Visible = false;
      ClickForm.TopMost = false;
      ClickForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      ClickForm.Location = new System.Drawing.Point(x,y);
      ClickForm.Show(this.Parent);
    }
    private void OnSizeChanged(object sender, EventArgs e)
    {
      if(!orgSize.HasValue)
        orgSize = this.Size;
    }

    private void OnMove(object sender, EventArgs e)
    {
      if(!orgLocation.HasValue)
        orgLocation = this.Location;
    }
    
    protected virtual void OnMouseEnter(object sender, EventArgs e)
    {
      // Hover always shows the alpha-128 green, even while the ClickForm is visible. Leaving
      // restores _leaveColor.
      this.BackColor = System.Drawing.Color.FromArgb(128, 0, 255, 0);
    }
    protected virtual void OnMouseLeave(object sender, EventArgs e)
    {
      this.BackColor = _leaveColor;
    }

    [System.ComponentModel.Description("skews top when positive, bottom when negative")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.DefaultValue(false)]
    public int Skew
    {
      set
      {
        // orgSkew keeps the first skew ever set.
        if(!orgSkew.HasValue)
          orgSkew = value;
        _skew = value;
        System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
        // Skew reads _skew, which was just assigned. The polygon becomes the Region, which limits
        // both painting and mouse hits. E.g. width 100, height 20, skew 10 gives
        // (10,0),(100,0),(90,20),(0,20), and skew -10 gives (0,0),(90,0),(100,20),(10,20). The
        // shape uses the size at the moment of setting.
        if(Skew < 0)
          // clip from left
          gp.AddPolygon(new System.Drawing.Point[] {
                new System.Drawing.Point(0, 0),    // normal from here
                new System.Drawing.Point(this.Size.Width + _skew, 0),    // normal from here
                new System.Drawing.Point(this.Size.Width, this.Size.Height),  // normal to here
                new System.Drawing.Point(0 - _skew, this.Size.Height), }); // clip to here
        else
          // clip from right
          gp.AddPolygon(new System.Drawing.Point[] {
            new System.Drawing.Point(_skew, 0),    // clip from here
            new System.Drawing.Point(this.Size.Width, 0),    // normal from here
            new System.Drawing.Point(this.Size.Width - _skew, this.Size.Height),  // normal to here
            new System.Drawing.Point(0, this.Size.Height), }); // clip to here

        this.Region = new System.Drawing.Region(gp);
      }
      get
      {
        return _skew;
      }
    }

    [System.ComponentModel.Description("From that will be shown when clicked")]
    [System.ComponentModel.Category("Behavior")]
    [System.ComponentModel.DefaultValue(false)]
    public PropertyForm ClickForm
    {
      set
      {
        // The handler moves from the old form to the new one, so only the current form changes
        // this label's colour.
        if(_clickForm != null)
          _clickForm.VisibleChanged -= _clickForm_VisibleChanged;
        _clickForm = value;
        if(_clickForm != null)
          _clickForm.VisibleChanged += _clickForm_VisibleChanged;
        // Clearing the form resets the colour, because no VisibleChanged event will come to do it.
        if(_clickForm == null)
        {
          _leaveColor = System.Drawing.Color.FromArgb(128, 0, 255, 0);
          this.BackColor = _leaveColor;
        }
      }
      get
      {
        return _clickForm;
      }
    }

    private void _clickForm_VisibleChanged(object sender, EventArgs e)
    {
      // Alpha 192 marks an open form and 128 a closed one. BackColor is applied at once as well as
      // stored for mouse leave.
      _leaveColor = _clickForm.Visible ? System.Drawing.Color.FromArgb(192, 0, 255, 0) : System.Drawing.Color.FromArgb(128, 0, 255, 0);
      this.BackColor = _leaveColor;
    }
  }

  public class ValuePanel : System.Windows.Forms.Panel
  {
    public System.Drawing.Point? orgLocation;
    public System.Drawing.Size? orgSize;

    /// <summary>
    /// Offset added to ImageIndex to choose the background. E.g. ImageIndex 2 with Value 3 shows
    /// image 5.
    /// </summary>
    private int _value;
    private System.Windows.Forms.ImageList _imageList = null;
    private int _imageIndex = -1;
    public ValuePanel()
    {
      this.BackColor = System.Drawing.Color.Transparent;
      this.Cursor = System.Windows.Forms.Cursors.Default;

      AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.AutoSize = false;
      this.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.Move += new EventHandler(MyMove);
      this.SizeChanged += new EventHandler(MySizeChanged);
    }

    private void SetGraphicsOption(System.Drawing.Graphics g)
    {
      g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
      g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
    }
    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
    {
      SetGraphicsOption(e.Graphics);
      base.OnPaintBackground(e);
    }
    [System.ComponentModel.Description("State")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.DefaultValue(0)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public int Value
    {
      set
      {
        _value = value;
        // With no ImageList, or ImageIndex -1, only the number is stored and the background stays
        // as it was.
        if(ImageList != null && ImageIndex != -1)
        {
          try
          {
            // Any failure, such as an index past the end of the list, is swallowed and leaves the
            // previous background shown.
            this.BackgroundImage = this.ImageList.Images[ImageIndex + this.Value];
          }
          catch (Exception) { }
        }
      }
      get
      {
        return _value;
      }
    }
    [System.ComponentModel.Description("Background ImageList")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.DefaultValue("")]
    [RefreshProperties(RefreshProperties.Repaint)]
    public System.Windows.Forms.ImageList ImageList
    {
      set
      {
        if(_imageList != value)
        {
          _imageList = value;
          // When set from another thread, the image change and refresh are queued onto the
          // control's UI thread with BeginInvoke.
          if(InvokeRequired)
            BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
              if (ImageIndex != -1 && _imageList != null)
                this.BackgroundImage = _imageList.Images[ImageIndex + this.Value];
              this.Refresh();
            }));
          else
          {
            if(ImageIndex != -1 && _imageList != null)
              this.BackgroundImage = _imageList.Images[ImageIndex + this.Value];
            this.Refresh();
          }
        }
      }
      get
      {
        return _imageList;
      }
    }
    [System.ComponentModel.Description("Background ImageIndex")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.DefaultValue(-1)]
    [RefreshProperties(RefreshProperties.Repaint)]
    [System.ComponentModel.Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Localizable(true)]
    [System.ComponentModel.TypeConverter(typeof(System.Windows.Forms.ImageIndexConverter))]
    public int ImageIndex
    {
      set
      {
        _imageIndex = value;
        // Unlike Value, an out-of-range index here is not caught.
        if(ImageList != null && ImageIndex != -1)
          this.BackgroundImage = this.ImageList.Images[ImageIndex + this.Value];
      }
      get
      {
        return _imageIndex;
      }
    }

    private void MySizeChanged(object sender, EventArgs e)
    {
      if(!orgSize.HasValue)
        orgSize = this.Size;
    }

    private void MyMove(object sender, EventArgs e)
    {
      if(!orgLocation.HasValue)
        orgLocation = this.Location;
    }
  }
  public class TripleOnOffPanel : ValuePanel
  {
    /// <summary>
    /// Three independent channels. The Tag on each timer is the channel index, which lets one
    /// handler serve all three, and each channel is one bit of Value.
    /// </summary>
    System.Windows.Forms.Timer[] blinkTimer = new[] { new System.Windows.Forms.Timer() { Tag = 0 }, new System.Windows.Forms.Timer() { Tag = 1 }, new System.Windows.Forms.Timer() { Tag = 2 } };
    System.Windows.Forms.Timer[] flashTimer = new[] { new System.Windows.Forms.Timer() { Tag = 0 }, new System.Windows.Forms.Timer() { Tag = 1 }, new System.Windows.Forms.Timer() { Tag = 2 } };
    /// <summary>
    /// Per channel: the pause interval, the saved toggle interval, the remaining toggles, and the
    /// saved toggle count restored after each pause.
    /// </summary>
    int[] flashPause = new int[3];
    int[] flashDsave = new int[3];
    int[] flashCount = new int[3];
    int[] flashCsave = new int[3];

    public TripleOnOffPanel()
    {
      blinkTimer[0].Tick += new EventHandler(blinkTimer_Tick);
      flashTimer[0].Tick += new EventHandler(flashTimer_Tick);
      blinkTimer[1].Tick += new EventHandler(blinkTimer_Tick);
      flashTimer[1].Tick += new EventHandler(flashTimer_Tick);
      blinkTimer[2].Tick += new EventHandler(blinkTimer_Tick);
      flashTimer[2].Tick += new EventHandler(flashTimer_Tick);
    }
    private void flashTimer_Tick(object sender, EventArgs e)
    {
      int index = (int)(sender as System.Windows.Forms.Timer).Tag;
      // The pause phase is recognised by the interval equalling flashPause. When it ends, the
      // count and toggle interval are restored and the bit toggles to start the next burst.
      if(flashTimer[index].Interval == flashPause[index])
      {
        flashCount[index] = flashCsave[index];
        flashTimer[index].Interval = flashDsave[index];
        this[index] = !this[index];
      }
      else
      {
        // Each flash is two toggles, so the bit ends where it began. E.g. count 3 gives six
        // toggles: one in Flash and five here, with the sixth tick ending the burst.
        if(--flashCount[index] == 0)
        {
          if(flashPause[index] != 0)
            flashTimer[index].Interval = flashPause[index];
          else
            flashTimer[index].Enabled = false;
        }
        else
          this[index] = !this[index];
      }
    }
    private void blinkTimer_Tick(object sender, EventArgs e)
    {
      int index = (int)(sender as System.Windows.Forms.Timer).Tag;
      this[index] = !this[index];
    }
    public void Flash(int index, int duration, int count = 1, int pause = 0)
    {
      // Returns without effect when the containing form reports a zero handle.
      if((this.FindForm() != null) && (this.FindForm().Handle == System.IntPtr.Zero))
        return;
      // A duration of 0 or less stops flashing and leaves the bit in its current state.
      if(duration <= 0)
      {
        flashTimer[index].Enabled = false;
        return;
      }
      if(count <= 0)
        count = 1;
      flashPause[index] = pause;
      flashTimer[index].Interval = duration;
      flashDsave[index] = duration;
      flashCount[index] += count * 2;
      flashCsave[index] = count * 2;
      if(!flashTimer[index].Enabled)
      {
        flashCount[index] = count * 2;
        flashTimer[index].Enabled = true;
        this[index] = !this[index];
      }
    }
    public void Blink(int index, int halfperiod)
    {
      if(halfperiod <= 0)
        blinkTimer[index].Enabled = false;
      else
      {
        blinkTimer[index].Interval = halfperiod;
        blinkTimer[index].Enabled = true;
      }
    }
    /// <summary>
    /// Index n maps to bit 1 &lt;&lt; n of Value. E.g. index 2 is mask 4, and setting it turns
    /// Value 1 into 5.
    /// </summary>
    public bool this[int index]
    {
      set
      {
        if(value)
          Value |= (1 << index);
        else
          Value &= ~(1 << index);
      }
      get { return ((Value & (1 << index)) != 0); }
    }
  }
  public class OnOffPanel : ValuePanel
  {
    System.Windows.Forms.Timer blinkTimer = new System.Windows.Forms.Timer();
    System.Windows.Forms.Timer flashTimer = new System.Windows.Forms.Timer();
    int flashCount = 0;
    int flashPause = 0;
    int flashDsave = 0;
    int flashCsave = 0;
    /// <summary>
    /// Set in OnCreateControl. Flash does nothing before the control is created.
    /// </summary>
    bool created = false;
    /// <summary>
    /// Inverts how On maps to Value (see On).
    /// </summary>
    private bool _Phase = false;
    public OnOffPanel()
    {
      blinkTimer.Tick += new EventHandler(blinkTimer_Tick);
      flashTimer.Tick += new EventHandler(flashTimer_Tick);
    }
    private void flashTimer_Tick(object sender, EventArgs e)
    {
      if(flashTimer.Interval == flashPause)
      {
        flashCount = flashCsave;
        flashTimer.Interval = flashDsave;
        On = !On;
      }
      else
      {
        // The zero check keeps a count already at 0 from going negative.
        if((flashCount == 0) || (--flashCount == 0))
        {
          if(flashPause != 0)
            flashTimer.Interval = flashPause;
          else
          {
            flashTimer.Enabled = false;
            // Without a pause the flash ends by forcing the panel off, whatever its starting
            // state.
            On = false;
          }
        }
        else
          On = !On;
      }
    }
    private void blinkTimer_Tick(object sender, EventArgs e)
    {
      On = !On;
    }
    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      created = true;
    }
    public void Flash(int duration, int count = 1, int pause = 0)
    {
      if(!created)
        return;
      if(duration <= 0)
      {
        flashTimer.Stop();
        flashTimer.Enabled = false;
      }
      else
      {
        if(count <= 0)
          count = 1;
        flashPause = pause;
        // Intervals under 20 ms are raised to 20.
        flashTimer.Interval = duration > 20 ? duration : 20;
        flashDsave = duration > 20 ? duration : 20;
        flashCount += count * 2;
        flashCsave = count * 2;
        bool flashing = flashTimer.Enabled;
        // Stopping and restarting below resets the timer, so the next tick comes a full interval
        // after this call.
        flashTimer.Stop();
        if(!flashing)
        {
          flashCount = count * 2;
          flashTimer.Enabled = true;
          On = !On;
        }
        flashTimer.Interval = duration > 20 ? duration : 20;
        flashTimer.Start();
      }
    }
    public void Blink(int halfperiod)
    {
      if(halfperiod <= 0)
        blinkTimer.Enabled = false;
      else
      {
        blinkTimer.Interval = halfperiod;
        blinkTimer.Enabled = true;
        blinkTimer.Start();
      }
    }
    [System.ComponentModel.Description("State")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.DefaultValue(false)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool On
    {
      set
      {
        // With Phase false, On shows image ImageIndex + 1. With Phase true, On shows ImageIndex +
        // 0.
        Value = (value ^ Phase) ? 1 : 0;
      }
      get
      {
        return (Value == 1) ^ Phase;
      }
    }
    [System.ComponentModel.Description("Phase")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.DefaultValue(false)]
    [RefreshProperties(RefreshProperties.Repaint)]
    public bool Phase
    {
      set
      {
        // The logical state is read before and reapplied after the change, so flipping Phase flips
        // Value but keeps On. E.g. On true with Value 1 becomes Value 0, and On stays true.
        bool o = On;
        _Phase = value;
        On = o;
      }
      get
      {
        return _Phase;
      }
    }
  }

  public class ClickPanel : OnOffPanel
  {
    /// <summary>
    /// Static, so one player per sound is shared by every ClickPanel and loaded from resources
    /// once.
    /// </summary>
    public static System.Media.SoundPlayer clickPlayer = new System.Media.SoundPlayer(Properties.Resources.click);
    public static System.Media.SoundPlayer clickUpPlayer = new System.Media.SoundPlayer(Properties.Resources.click_up);

    public ClickPanel()
    {
      this.Cursor = System.Windows.Forms.Cursors.Hand;
      // The panel is on only while a mouse button is held over it, with a sound on press and on
      // release.
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(MyMouseDown);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(MyMouseUp);
    }
    private void MyMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      clickPlayer.Play();
      On = true;
    }
    private void MyMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      clickUpPlayer.Play();
      On = false;
    }
  }
}
