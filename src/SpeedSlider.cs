using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolriRo
{
  public partial class SpeedSlider : UserControl
  {
    /// <summary>
    /// Speed to display, range 0 (no move) to 127 (max move)
    /// </summary>
    [Category("Appearance"), Description("Value to display"), DefaultValue(0)]
    public int   Value
    {
      get { return _value; }
      set
      {
        value                         = (value > 127)?127:((value < 0)?0:value);
        if (_value != value)
        {
          _value                      = (value > 127)?127:((value < 0)?0:value);

          Speed_Panel     .Width      = ((Speed_Panel.MaximumSize.Width - Speed_Panel.MinimumSize.Width) * value / 127) + Speed_Panel.MinimumSize.Width;
          Speed_Tracker   .Left       = (Speed_Panel.Width > Speed_Tracker.Width)?(Speed_Panel.Width - Speed_Tracker.Width):0;
          Speed_Panel     .Refresh();

          if (_valueChanged   != null) _valueChanged(this, EventArgs.Empty);
        }
      }
    }
    [Category("Action"  ), Description("Emergency Stop requested"), DefaultValue(0)] public event EventHandler EmergencyStop
    {
      add    { _emergencyStop   += value; }
      remove { _emergencyStop   -= value; }
    }
    [Category("Action"  ), Description("Direction change requested"), DefaultValue(0)] public event EventHandler DirectionChange
    {
      add    { _directionChange += value; }
      remove { _directionChange -= value; }
    }
    [Category("Behaviour"), Description("Value to display changed"), DefaultValue(0)] public event EventHandler ValueChanged
    {
      add    { _valueChanged    += value; }
      remove { _valueChanged    -= value; }
    }

    private EventHandler _emergencyStop;
    private EventHandler _directionChange;
    private EventHandler _valueChanged;

    private int          _value;             // Sliding Speed (0 - 127)

    private bool         _captured;          // User is pushing (up or down) against trackbar control

    /// <summary>
    /// Constructor
    /// </summary>
    public SpeedSlider()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Override the mouse-down requests.
    /// 
    /// Permit rapid access to to "Emergency Stop" and "Direction Change" functions.
    /// 
    /// Don't pass back to parent (too hard to decode back here).
    /// </summary>
    /// <param name="sender">normal params</param>
    /// <param name="e">normal params</param>
    private void AnyMouseDown(object sender, MouseEventArgs e)
    {
      switch (e.Button)
      {
        case MouseButtons.Middle:                                 // 3rd Button: EMERGENCY STOP
          if (_emergencyStop   != null) _emergencyStop(this, EventArgs.Empty);
          break;
        case MouseButtons.Right:                                  // 2nd Button: DIRECTION CHANGE
          if (_directionChange != null) _directionChange(this, EventArgs.Empty);
          break;
        default:                                                  // 1st Button, or no Button..
          _captured                 = true;
          Capture                   = true;
          Cursor                    = Cursors.SizeWE;

          // recalc the displayed area
          Value = (int)(((float)(e.X - Speed_Panel.MinimumSize.Width) / (float)(Speed_Panel.MaximumSize.Width - Speed_Panel.MinimumSize.Width)) * 127);
          break;
      }
    }

    /// <summary>
    /// User has clicked on controls
    /// 
    /// Don't pass back to parent (too hard to decode back here)
    /// </summary>
    /// <param name="sender">normal params</param>
    /// <param name="e">normal params</param>
    private void AnyMouseMove(object sender, MouseEventArgs e)
    {
      if (_captured)
      {
        // recalc the displayed area
        Value = (int)(((float)(e.X - Speed_Panel.MinimumSize.Width) / (float)(Speed_Panel.MaximumSize.Width - Speed_Panel.MinimumSize.Width)) * 127);
      }
    }

    /// <summary>
    /// User has clicked on controls
    /// </summary>
    /// <param name="sender">normal params</param>
    /// <param name="e">normal params</param>
    private void AnyMouseUp(object sender, MouseEventArgs e)
    {
      switch (e.Button)
      {
        case MouseButtons.Middle:             // EMERGENCY STOP
          break;
        case MouseButtons.Right:              // DIRECTION CHANGE
          break;
        default:                              // Just a normal click
          Capture                   = false;
          _captured                 = false;
          Cursor                    = Cursors.Hand;

          // recalc the displayed area
          Value = (int)(((float)(e.X - Speed_Panel.MinimumSize.Width) / (float)(Speed_Panel.MaximumSize.Width - Speed_Panel.MinimumSize.Width)) * 127);
          break;
      }
    }

    /// <summary>
    /// User has clicked on controls
    /// 
    /// Don't pass back to parent (too hard to decode back here)
    /// </summary>
    /// <param name="sender">normal params</param>
    /// <param name="e">normal params</param>
    private void TrackerMouseDown(object sender, MouseEventArgs e)
    {
      _captured                     = true;
      Speed_Tracker                 .Capture = true;
      Cursor                        = Cursors.SizeWE;

      // recalc the displayed area
      Value = (int)(((float)(e.X + Speed_Tracker.Left + 24 - Speed_Panel.MinimumSize.Width) / (float)(Speed_Panel.MaximumSize.Width - Speed_Panel.MinimumSize.Width)) * 127);
    }

    /// <summary>
    /// User has clicked on controls
    /// 
    /// Don't pass back to parent (too hard to decode back here)
    /// </summary>
    /// <param name="sender">normal params</param>
    /// <param name="e">normal params</param>
    private void TrackerMouseMove(object sender, MouseEventArgs e)
    {
      if (_captured)
      {
        // recalc the displayed area
        Value = (int)(((float)(e.X + Speed_Tracker.Left + 24 - Speed_Panel.MinimumSize.Width) / (float)(Speed_Panel.MaximumSize.Width - Speed_Panel.MinimumSize.Width)) * 127);
      }
    }

    /// <summary>
    /// User has clicked on controls
    /// 
    /// Don't pass back to parent (too hard to decode back here)
    /// </summary>
    /// <param name="sender">normal params</param>
    /// <param name="e">normal params</param>
    private void TrackerMouseUp(object sender, MouseEventArgs e)
    {
      Speed_Tracker.Capture         = false;
      _captured                     = false;
      Cursor                        = Cursors.Hand;

      // recalc the displayed area
      Value = (int)(((float)(e.X + Speed_Tracker.Left + 24 - Speed_Panel.MinimumSize.Width) / (float)(Speed_Panel.MaximumSize.Width - Speed_Panel.MinimumSize.Width)) * 127);
    }
  }
}
