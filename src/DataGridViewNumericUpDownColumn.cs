/*
 * Lets a DataGridView column edit decimal cells with a NumericUpDown. The column makes its cells
 * from a template cell, and each cell names the editing control as its EditType and decimal as its
 * ValueType. When the grid starts an edit, the cell passes the control the formatted text and the
 * column's Maximum. The control parses that text in the current culture and clamps it into its
 * range. On every value change it marks itself changed and tells the grid that the current cell is
 * dirty, so the grid reads EditingControlFormattedValue back when the edit is committed.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

//------------------------------------------------------------------------------
// A DataGridView column whose cells are edited with a NumericUpDown
//------------------------------------------------------------------------------
namespace DataGridViewNumericUpDownElements
{
  //----------------------------------------------------------------------------
  public class DataGridViewNumericUpDownColumn : DataGridViewColumn
  {
    /// <summary>
    /// The grid clones the cell passed to the base constructor for every new cell of this column.
    /// </summary>
    public DataGridViewNumericUpDownColumn()
      : base(new DataGridViewNumericUpDownCell())
    {
    }

    // Largest value a cell of the column takes
    public decimal Maximum { get; set; } = 100;
  }
  //----------------------------------------------------------------------------
  public class DataGridViewNumericUpDownCell : DataGridViewTextBoxCell
  {
    public override Type EditType
    {
      get { return typeof(DataGridViewNumericUpDownEditingControl); }
    }

    public override Type ValueType
    {
      get { return typeof(decimal); }
    }

    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
    {
      base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
      // Mono hands the editing control its value itself, after this call
      DataGridViewNumericUpDownEditingControl upDown = DataGridView.EditingControl as DataGridViewNumericUpDownEditingControl;
      // Only a cell owned by a DataGridViewNumericUpDownColumn can be edited here, because Maximum
      // is read through that cast.
      if (upDown != null)
        upDown.SetValue(initialFormattedValue as string, (OwningColumn as DataGridViewNumericUpDownColumn).Maximum);
    }
  }
  //----------------------------------------------------------------------------
  public class DataGridViewNumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
  {
    public DataGridView EditingControlDataGridView { get; set; }
    public int EditingControlRowIndex { get; set; }
    public bool EditingControlValueChanged { get; set; }
    public Cursor EditingPanelCursor { get { return Cursors.Default; } }
    public bool RepositionEditingControlOnValueChange { get { return false; } }

    public object EditingControlFormattedValue
    {
      // Formats in the current culture, the same culture SetValue parses with, so the text
      // round-trips to the same number.
      get { return Value.ToString(CultureInfo.CurrentCulture); }
      // Takes Maximum from the column of the grid's current cell, so the control must already be
      // attached to a grid that has a current cell.
      set { SetValue(value as string, (EditingControlDataGridView.CurrentCell.OwningColumn as DataGridViewNumericUpDownColumn).Maximum); }
    }

    internal void SetValue(string text, decimal maximum)
    {
      decimal value;
      // Maximum is set before Value so that the clamp below uses the column's limit and not the
      // control's previous range.
      Maximum = maximum;
      // Text that is null or fails to parse leaves value at 0. The clamp then moves any value into
      // range: "150" with maximum 100 gives 100, and "-5" with the default Minimum of 0 gives 0.
      decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value);
      Value = Math.Max(Minimum, Math.Min(Maximum, value));
    }

    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
    {
      return EditingControlFormattedValue;
    }

    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
    {
      Font = dataGridViewCellStyle.Font;
      TextAlign = HorizontalAlignment.Center;
    }

    public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
    {
      // Masking with KeyCode drops Shift, Ctrl and Alt, so Shift+Left is also kept by the control.
      // Any other key goes to the control only when the grid does not want it.
      switch (keyData & Keys.KeyCode)
      {
        case Keys.Up:
        case Keys.Down:
        case Keys.Left:
        case Keys.Right:
        case Keys.Home:
        case Keys.End:
          return true;
        default:
          return !dataGridViewWantsInputKey;
      }
    }

    public void PrepareEditingControlForEdit(bool selectAll)
    {
      // Selecting the whole text makes the first typed digit replace the value.
      if (selectAll)
        Select(0, Text.Length);
    }

    protected override void OnValueChanged(EventArgs e)
    {
      base.OnValueChanged(e);
      // The flag and the dirty notice make the grid commit the value when editing ends. This also
      // runs when SetValue changes Value at the start of an edit.
      EditingControlValueChanged = true;
      if (EditingControlDataGridView != null)
        EditingControlDataGridView.NotifyCurrentCellDirty(true);
    }
  }
}
