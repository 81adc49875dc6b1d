/*
 * A property dialog edits one ButtonPanelConfig: its address, its decoder kind (signal or switch)
 * and its list of aspects, each shown as a grid row with an aspect number and three pictures. The
 * picture columns 2, 3 and 4 hold bitmaps, and each is paired with a path column four places to
 * the right (6, 7, 8) that is bound to the aspect's image file name. Every picture operation
 * therefore writes the path at column+4 and the bitmap at column. The second constructor binds the
 * config, DataBindingComplete loads the bitmaps, and grid edits, row menu commands and imports set
 * IsDirty. Export and import write and read the decoder and aspects as XML through AspectsXML.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using SolriRo.Properties;

//------------------------------------------------------------------------------
// NAMESPACE
//------------------------------------------------------------------------------
namespace SolriRo
{
  //----------------------------------------------------------------------------
  public class Aspect_Props : PropertyForm
  {
    //----------------------------------------------------------------------------
    private ButtonPanelConfig Config;
    //----------------------------------------------------------------------------
    //----------------------------------------------------------------------------
    // CONSTRUCTOR
    //----------------------------------------------------------------------------
    public Aspect_Props()
    {
      // Must run first, because every control used below is created here.
      InitializeComponent();

      // CodeBase is a URI, so it goes through Uri.LocalPath to get a file path; the picker then
      // opens in the aspects folder beside the executable.
      openImageFileDialog.InitialDirectory =
        Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + "/aspects";

    }
    //----------------------------------------------------------------------------
    //----------------------------------------------------------------------------
    // CONSTRUCTOR
    //----------------------------------------------------------------------------
    public Aspect_Props(ButtonPanelConfig panelConfig)
      : this()
    {
      // Export, import and the radio handler all read Config, so they assume this constructor ran.
      // Config is set before the radios below because checking a radio fires
      // signalRadio_CheckedChanged, which writes to Config.
      Config = panelConfig;
      // Mono drops the designer's DataMember "Aspects" of a source chained to another: bind the aspects directly
      aspectsBindingSource.DataSource = panelConfig.Aspects;
      // Define data a binding source for the form (picked up by each control) - address and aspects
      buttonPanelConfigBindingSource.Add(panelConfig);

      // Each Checked change that actually flips a radio raises the shared handler, which writes
      // the same decoder value back. If Decoder is neither Signal nor Switch, both radios stay
      // unchecked.
      signalRadio.Checked = (panelConfig.Decoder == Decoders.Signal);
      switchRadio.Checked = (panelConfig.Decoder == Decoders.Switch);
    }
    //------------------------------------------------------------------------------
    //------------------------------------------------------------------------------
    // ApplyForm
    //------------------------------------------------------------------------------
    protected override void ApplyForm()
    {
      // Setting DialogResult on a form opened with ShowDialog also closes it, so Apply both saves
      // through the base class and ends the dialog with OK.
      base.ApplyForm();
      DialogResult = DialogResult.OK;
    }
    //------------------------------------------------------------------------------
    //------------------------------------------------------------------------------
    // CanClose - I am always happy
    //------------------------------------------------------------------------------
    public override bool CanClose()
    {
      // No unsaved-change check happens here, so closing is never blocked.
      return true;
    }
    //----------------------------------------------------------------------------
    // Controls issueing the event
    //----------------------------------------------------------------------------
    #region

    //------------------------------------------------------------------------------
    // Invoke aspectsGrid_CellBeginEdit()
    //------------------------------------------------------------------------------
    private void aspectsGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      // Starting an edit counts as a change even if the value ends up the same or the edit is
      // cancelled.
      IsDirty = true;
    }
    //----------------------------------------------------------------------------
    // Invoke aspectsGrid_CellEndEdit()
    //----------------------------------------------------------------------------
    private void aspectsGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      // Ending an edit marks the form dirty again, which covers edits that were not caught when
      // they began.
      IsDirty = true;
    }
    //----------------------------------------------------------------------------
    //----------------------------------------------------------------------------
    // Invoke aspectsGrid_UserAddedRow()
    //----------------------------------------------------------------------------
    private void aspectsGrid_UserAddedRow(object sender, DataGridViewRowEventArgs e)
    {
      // Make sure the picture is the empty aspect icon
      e.Row.Cells[6].Value = string.Empty;
      // A new row starts with empty paths in columns 6 to 8 and the empty icon in their picture
      // columns 2 to 4, matching what a failed load shows.
      e.Row.Cells[2].Value = Resources.EmptyAspect;
      e.Row.Cells[7].Value = string.Empty;
      e.Row.Cells[3].Value = Resources.EmptyAspect;
      e.Row.Cells[8].Value = string.Empty;
      e.Row.Cells[4].Value = Resources.EmptyAspect;

      // Something changed
      IsDirty = true;
    }
    //----------------------------------------------------------------------------
    // Invoke aspectsGrid_UserDeletedRow
    //----------------------------------------------------------------------------
    private void aspectsGrid_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
    {
      // Something changed
      IsDirty = true;
    }
    //----------------------------------------------------------------------------
    //----------------------------------------------------------------------------
    // Invoke aspectsGrid_DataError
    //----------------------------------------------------------------------------
    private void aspectsGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
    }
    //----------------------------------------------------------------------------
    //----------------------------------------------------------------------------
    #endregion 

    //----------------------------------------------------------------------------
    // Open an image editor
    //----------------------------------------------------------------------------
    private void PickImage(int row, int cell)
    {
      // cell is a picture column (2 to 4), so cell+4 is its path column. The current path
      // preselects the file in the dialog.
      openImageFileDialog.FileName = aspectsGrid.Rows[row].Cells[cell + 4].Value as string;

      if (openImageFileDialog.ShowDialog(this) == DialogResult.OK)
      {
        String FileName = openImageFileDialog.FileName;
        // Same folder computation as the constructor. A file under that folder is stored relative
        // to it, e.g. folder C:\App and file C:\App\aspects\red.png give aspects\red.png.
        String CurrentPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);

        if (FileName.StartsWith(CurrentPath))
          FileName = FileName.Substring(CurrentPath.Length + 1);

        try
        {
          // The path is written before the bitmap loads. If the load throws, the path cell keeps
          // the new name, the picture cell keeps its old image, and IsDirty is not set.
          aspectsGrid.Rows[row].Cells[cell + 4].Value = FileName;
          // A relative name is resolved by new Bitmap against the process's current directory.
          aspectsGrid.Rows[row].Cells[cell].Value = new Bitmap(FileName);
          IsDirty = true;
        }
        catch (Exception ex)
        {
          MessageBox.Show(this, "Cannot load: " + FileName + "\n\n" + ex.Message, Text);
        }
      }
    }
    //----------------------------------------------------------------------------
    // DoubleClick invokes on A SteadyPicture, BlinkOn, BlinkOff image
    //----------------------------------------------------------------------------
    private void aspectsGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // Only the three picture columns open the file picker; double-clicks elsewhere do nothing.
      switch (e.ColumnIndex)
      {
        case 2:
        case 3:
        case 4:
          PickImage(e.RowIndex, e.ColumnIndex);
          break;
        default:
          break;
      }
    }
    //----------------------------------------------------------------------------
//----------------------------------------------------------------------------
    // ContextMenuStrip insert new picture of the aspect
    //----------------------------------------------------------------------------
    private void choosePictureToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // MultiSelect is off and CellMouseDown selects the clicked cell, so the first selected cell
      // is the one the menu opened on. That menu is attached only to picture columns 2 to 4.
      int row = aspectsGrid.SelectedCells[0].RowIndex;
      int cell = aspectsGrid.SelectedCells[0].ColumnIndex;

      PickImage(row, cell);
    }
    //----------------------------------------------------------------------------
    // ContextMenuStrip delete picture of the aspect
    //----------------------------------------------------------------------------
    private void clearPictureToolStripMenuItem_Click(object sender, EventArgs e)
    {
      int row = aspectsGrid.SelectedCells[0].RowIndex;
      int cell = aspectsGrid.SelectedCells[0].ColumnIndex;

      // Clearing restores the same state as a new row: empty path and the empty icon.
      aspectsGrid.Rows[row].Cells[cell + 4].Value = string.Empty;
      aspectsGrid.Rows[row].Cells[cell].Value = Resources.EmptyAspect;
      IsDirty = true;
    }
    //----------------------------------------------------------------------------
    // ContextMenuStrip delete selected row
    //----------------------------------------------------------------------------
    private void deleteRowToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Row and column are taken before removal, so the same position is reselected afterwards;
      // deleting row 2 of 5 selects the row that was row 3.
      int row = aspectsGrid.SelectedCells[0].RowIndex;
      int cell = aspectsGrid.SelectedCells[0].ColumnIndex;
      aspectsBindingSource.RemoveAt(aspectsGrid.SelectedCells[0].RowIndex);

      // Reselect row and cell
      aspectsGrid.Rows[row].Selected = true;
      aspectsGrid.Rows[row].Cells[cell].Selected = true;
      IsDirty = true;
    }
    //----------------------------------------------------------------------------
    // ContextMenuStrip insert new row
    //----------------------------------------------------------------------------
    private void insertRowToolStripMenuItem_Click(object sender, EventArgs e)
    {
      int row = aspectsGrid.SelectedCells[0].RowIndex;
      // The new AspectConfig is inserted at the selected index, pushing the selected aspect down
      // one; selection moves to the new row's first cell.
      aspectsBindingSource.Insert(row, new AspectConfig());

      aspectsGrid.Rows[row].Selected = true;
      aspectsGrid.Rows[row].Cells[0].Selected = true;
      IsDirty = true;
    }
    //----------------------------------------------------------------------------
    // ContextMenuStrip moves the selected row up by one
    //----------------------------------------------------------------------------
    private void upRowToolStripMenuItem_Click(object sender, EventArgs e)
    {
      int row = aspectsGrid.SelectedCells[0].RowIndex;
      // Moving up is done by taking out the item above and reinserting it below. For row 3, the
      // item at 2 is removed, the selected item slides to 2, and the removed item goes back in at
      // 3.
      object item = aspectsBindingSource[row - 1];

      aspectsBindingSource.RemoveAt(row - 1);
      aspectsBindingSource.Insert(row, item);

      aspectsGrid.Rows[row - 1].Selected = true;
      aspectsGrid.Rows[row - 1].Cells[0].Selected = true;
      IsDirty = true;
    }
    //----------------------------------------------------------------------------
    // ContextMenuStrip moves the selected row down by one
    //----------------------------------------------------------------------------
    private void downRowToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // For row 1, the selected item is removed, the item at 2 slides to 1, and the selected item
      // is reinserted at 2, then reselected there.
      int row = aspectsGrid.SelectedCells[0].RowIndex;
      object item = aspectsBindingSource[row];

      aspectsBindingSource.RemoveAt(row);
      aspectsBindingSource.Insert(row + 1, item);

      aspectsGrid.Rows[row + 1].Selected = true;
      aspectsGrid.Rows[row + 1].Cells[0].Selected = true;
      IsDirty = true;
    }
    //----------------------------------------------------------------------------
    // Connectot right click on grid, show ContextMenuStrip
    //----------------------------------------------------------------------------
    private void aspectsGrid_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      // Only right-clicks on a data row's header open the row menu; the trailing new row is
      // excluded.
      if (e.Button == MouseButtons.Right && !aspectsGrid.Rows[e.RowIndex].IsNewRow)
      {
        // Up is disabled on the first row. Rows.Count-2 is the last data row because Rows.Count
        // also counts the trailing new row, so Down is disabled there.
        upRowToolStripMenuItem.Enabled = e.RowIndex != 0;
        downRowToolStripMenuItem.Enabled = e.RowIndex!=aspectsGrid.Rows.Count-2;
        // MousePosition is in screen coordinates, which is what Show expects here.
        rowContextMenuStrip.Show(MousePosition);
      }
    }
    //------------------------------------------------------------------------------
    // Select the row, the ContextMenuStrip acts on
    //------------------------------------------------------------------------------
    private void aspectsGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
      // Right-clicks also select, so the menu handlers that read SelectedCells[0] act on the
      // clicked row.
      aspectsGrid.ClearSelection();
      // A header click reports index -1; Math.Max clamps it to 0. A row-header click (column -1)
      // on row 4 selects cell 0 of row 4.
      aspectsGrid.Rows[Math.Max(0, e.RowIndex)].Selected = true;
      aspectsGrid.Rows[Math.Max(0, e.RowIndex)].Cells[Math.Max(0, e.ColumnIndex)].Selected = true;
    }
    //------------------------------------------------------------------------------
    // DataBinsding is complete now read all aspects images.
    //------------------------------------------------------------------------------
    private void aspectsGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
    {
      // Rebuilds every picture from its path after binding, including the trailing new row.
      int row = 0;

      while (row != aspectsGrid.Rows.Count)
      {
        try
        {
          // A null path (the cell is empty or not a string) or a missing or unreadable file
          // throws, and the catch shows the empty icon instead. Each of the three pictures falls
          // back on its own.
          aspectsGrid.Rows[row].Cells[2].Value = 
            new Bitmap(aspectsGrid.Rows[row].Cells[6].Value as string);
        }
        catch (Exception)
        {
          aspectsGrid.Rows[row].Cells[2].Value = Resources.EmptyAspect;
        }

        try
        {
          aspectsGrid.Rows[row].Cells[3].Value =
            new Bitmap(aspectsGrid.Rows[row].Cells[7].Value as string);
        }
        catch (Exception)
        {
          aspectsGrid.Rows[row].Cells[3].Value = Resources.EmptyAspect;
        }

        try
        {
          aspectsGrid.Rows[row].Cells[4].Value =
            new Bitmap(aspectsGrid.Rows[row].Cells[8].Value as string);
        }
        catch (Exception)
        {
          aspectsGrid.Rows[row].Cells[4].Value = Resources.EmptyAspect;
        }

        row++;
      }
    }
    //----------------------------------------------------------------------------
    // Button for Export allows to export the aspects configuration to an XML file
    //----------------------------------------------------------------------------
    private void ExportButton_Click(object sender, EventArgs e)
    {
      if (saveExportFileDialog.ShowDialog(this) == DialogResult.OK)
      {
        try
        {
          // File.Create replaces any existing file of that name.
          FileStream stream = File.Create(saveExportFileDialog.FileName);
          XmlSerializer serializer = new XmlSerializer(typeof(AspectsXML));
          AspectsXML export = new AspectsXML();

          // Only the decoder kind and the aspect list are exported; the address is not.
          export.Decoder = Config.Decoder;
          export.Aspects = Config.Aspects;
          try
          {
            serializer.Serialize(stream, export);
          }
          finally
          {
            // The stream is closed even when Serialize throws. Any error from creating, writing or
            // closing the file reaches the outer catch and is reported to the user.
            stream.Close();
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(this, "Cannot export to: " + saveExportFileDialog.FileName + "\n\n" + ex.Message, Text);
        }
      }
    }
    //----------------------------------------------------------------------------
    // Button for Import allows to import a previously exported aspect configuration from an XML file
    //----------------------------------------------------------------------------
    private void ImportButton_Click(object sender, EventArgs e)
    {
      if (openImportFileDialog.ShowDialog(this) == DialogResult.OK)
      {
        try
        {
          FileStream stream = File.OpenRead(openImportFileDialog.FileName);
          XmlSerializer serializer = new XmlSerializer(typeof(AspectsXML));
          // DTD processing is prohibited and no resolver is set, so the reader neither processes
          // DTDs nor fetches external resources while reading the file.
          XmlReaderSettings settings = new XmlReaderSettings();
          settings.DtdProcessing = DtdProcessing.Prohibit;
          settings.XmlResolver = null;
          AspectsXML import;
          try
          {
            import = serializer.Deserialize(XmlReader.Create(stream, settings)) as AspectsXML;
          }
          finally
          {
            // The file is closed before Config is touched. A read or deserialize failure goes to
            // the catch and leaves Config unchanged.
            stream.Close();
          }

          // Both the decoder and the aspect list are replaced.
          Config.Decoder = import.Decoder;
          Config.Aspects = import.Aspects;

          // Asks the grid bound to aspectsBindingSource to read its rows again, which leads to
          // DataBindingComplete reloading the pictures.
          aspectsBindingSource.ResetBindings(false);

          // The radios are synced to the imported decoder. The shared handler then writes that
          // same value back to Config.
          signalRadio.Checked = (Config.Decoder == Decoders.Signal);
          switchRadio.Checked = (Config.Decoder == Decoders.Switch);

          IsDirty = true;
        }
        catch (Exception ex)
        {
          MessageBox.Show(this, "Cannot import from: " + openImportFileDialog.FileName + "\n\n" + ex.Message, Text);
        }
      }
    }
    //----------------------------------------------------------------------------
    // Invoke signalradioCheckedChanged
    //----------------------------------------------------------------------------
    private void signalRadio_CheckedChanged(object sender, EventArgs e)
    {

      // The event goes to the inherited Radio_CheckedChanged first.
      Radio_CheckedChanged(sender, e);
      // Both radios share this handler and only signalRadio is read. Clicking switch fires twice
      // (signal unchecking, then switch checking), and both calls store Switch.
      Config.Decoder = signalRadio.Checked ? Decoders.Signal : Decoders.Switch;
    }
    //----------------------------------------------------------------------------
    #region Windows Form Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // components owns the binding sources and context menus created with it in
      // InitializeComponent.
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }


    /// <summary>
    /// The order of aspectsGrid.Columns set here fixes the indices used throughout: 0 aspect, 1 and
    /// 5 fillers, 2 to 4 pictures, 6 to 8 paths. The address box is bound to Address with range 1
    /// to 2048, and both radios are wired to signalRadio_CheckedChanged.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Aspect_Props));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
      this.address_Label = new System.Windows.Forms.Label();
      this.addressNumber = new System.Windows.Forms.NumericUpDown();
      this.buttonPanelConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.aspectsBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.openImageFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.imageCellContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.choosePictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.clearPictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.aspectsGrid = new System.Windows.Forms.DataGridView();
      this.aspectDataGridViewTextBoxColumn = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
      this.Filler2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.SteadyPicture = new System.Windows.Forms.DataGridViewImageColumn();
      this.BlinkOn = new System.Windows.Forms.DataGridViewImageColumn();
      this.BlinkOff = new System.Windows.Forms.DataGridViewImageColumn();
      this.Filler = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.steadyImageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.blinkOffImageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.blinkOnImageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.rowContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.deleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.insertRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.upRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.downRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ImportButton = new System.Windows.Forms.Button();
      this.ExportButton = new System.Windows.Forms.Button();
      this.openImportFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.saveExportFileDialog = new System.Windows.Forms.SaveFileDialog();
      this.signalRadio = new System.Windows.Forms.RadioButton();
      this.switchRadio = new System.Windows.Forms.RadioButton();
      this.MainGroup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).BeginInit();
      this.Button_Panel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Property_Image)).BeginInit();
      this.Content_Panel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.addressNumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonPanelConfigBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.aspectsBindingSource)).BeginInit();
      this.imageCellContextMenu.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.aspectsGrid)).BeginInit();
      this.rowContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // MainGroup
      // 
      resources.ApplyResources(this.MainGroup, "MainGroup");
      this.MainGroup.Controls.Add(this.switchRadio);
      this.MainGroup.Controls.Add(this.signalRadio);
      this.MainGroup.Controls.Add(this.aspectsGrid);
      this.MainGroup.Controls.Add(this.addressNumber);
      this.MainGroup.Controls.Add(this.address_Label);
      this.TheTooltip.SetToolTip(this.MainGroup, resources.GetString("MainGroup.ToolTip"));
      // 
      // Button_Panel
      // 
      resources.ApplyResources(this.Button_Panel, "Button_Panel");
      this.Button_Panel.Controls.Add(this.ImportButton);
      this.Button_Panel.Controls.Add(this.ExportButton);
      this.TheTooltip.SetToolTip(this.Button_Panel, resources.GetString("Button_Panel.ToolTip"));
      this.Button_Panel.Controls.SetChildIndex(this.Help_Button, 0);
      this.Button_Panel.Controls.SetChildIndex(this.Cancel_Button, 0);
      this.Button_Panel.Controls.SetChildIndex(this.ExportButton, 0);
      this.Button_Panel.Controls.SetChildIndex(this.Apply_Button, 0);
      this.Button_Panel.Controls.SetChildIndex(this.ImportButton, 0);
      // 
      // Apply_Button
      // 
      resources.ApplyResources(this.Apply_Button, "Apply_Button");
      this.Apply_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.Apply_Button.FlatAppearance.BorderSize = 0;
      this.Apply_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
      this.Apply_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
      this.TheTooltip.SetToolTip(this.Apply_Button, resources.GetString("Apply_Button.ToolTip"));
      // 
      // Cancel_Button
      // 
      resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
      this.Cancel_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.Cancel_Button.FlatAppearance.BorderSize = 0;
      this.Cancel_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
      this.Cancel_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
      this.TheTooltip.SetToolTip(this.Cancel_Button, resources.GetString("Cancel_Button.ToolTip"));
      // 
      // Property_Image
      // 
      resources.ApplyResources(this.Property_Image, "Property_Image");
      this.TheTooltip.SetToolTip(this.Property_Image, resources.GetString("Property_Image.ToolTip"));
      // 
      // Content_Panel
      // 
      resources.ApplyResources(this.Content_Panel, "Content_Panel");
      this.TheTooltip.SetToolTip(this.Content_Panel, resources.GetString("Content_Panel.ToolTip"));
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
      resources.ApplyResources(this.Help_Button, "Help_Button");
      this.Help_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.Help_Button.FlatAppearance.BorderSize = 0;
      this.Help_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
      this.Help_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
      this.TheTooltip.SetToolTip(this.Help_Button, resources.GetString("Help_Button.ToolTip"));
      // 
      // address_Label
      // 
      resources.ApplyResources(this.address_Label, "address_Label");
      this.address_Label.Name = "address_Label";
      this.TheTooltip.SetToolTip(this.address_Label, resources.GetString("address_Label.ToolTip"));
      // 
      // addressNumber
      // 
      resources.ApplyResources(this.addressNumber, "addressNumber");
      this.addressNumber.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.buttonPanelConfigBindingSource, "Address", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.addressNumber.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
      this.addressNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.addressNumber.Name = "addressNumber";
      this.addressNumber.Tag = "Update";
      this.TheTooltip.SetToolTip(this.addressNumber, resources.GetString("addressNumber.ToolTip"));
      this.addressNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // buttonPanelConfigBindingSource
      // 
      this.buttonPanelConfigBindingSource.DataSource = typeof(SolriRo.ButtonPanelConfig);
      // 
      // aspectsBindingSource
      // 
      this.aspectsBindingSource.DataMember = "Aspects";
      this.aspectsBindingSource.DataSource = this.buttonPanelConfigBindingSource;
      this.aspectsBindingSource.Sort = "";
      // 
      // openImageFileDialog
      // 
      resources.ApplyResources(this.openImageFileDialog, "openImageFileDialog");
      this.openImageFileDialog.RestoreDirectory = true;
      // 
      // imageCellContextMenu
      // 
      resources.ApplyResources(this.imageCellContextMenu, "imageCellContextMenu");
      this.imageCellContextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.imageCellContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.choosePictureToolStripMenuItem,
            this.clearPictureToolStripMenuItem});
      this.imageCellContextMenu.Name = "imageCellContextMenu";
      this.imageCellContextMenu.ShowImageMargin = false;
      this.TheTooltip.SetToolTip(this.imageCellContextMenu, resources.GetString("imageCellContextMenu.ToolTip"));
      // 
      // choosePictureToolStripMenuItem
      // 
      resources.ApplyResources(this.choosePictureToolStripMenuItem, "choosePictureToolStripMenuItem");
      this.choosePictureToolStripMenuItem.Name = "choosePictureToolStripMenuItem";
      this.choosePictureToolStripMenuItem.Click += new System.EventHandler(this.choosePictureToolStripMenuItem_Click);
      // 
      // clearPictureToolStripMenuItem
      // 
      resources.ApplyResources(this.clearPictureToolStripMenuItem, "clearPictureToolStripMenuItem");
      this.clearPictureToolStripMenuItem.Name = "clearPictureToolStripMenuItem";
      this.clearPictureToolStripMenuItem.Click += new System.EventHandler(this.clearPictureToolStripMenuItem_Click);
      // 
      // aspectsGrid
      // 
      resources.ApplyResources(this.aspectsGrid, "aspectsGrid");
      this.aspectsGrid.AllowUserToResizeColumns = false;
      this.aspectsGrid.AllowUserToResizeRows = false;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.PowderBlue;
      this.aspectsGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.aspectsGrid.AutoGenerateColumns = false;
      this.aspectsGrid.BackgroundColor = System.Drawing.Color.White;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.aspectsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
      this.aspectsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.aspectsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.aspectDataGridViewTextBoxColumn,
            this.Filler2,
            this.SteadyPicture,
            this.BlinkOn,
            this.BlinkOff,
            this.Filler,
            this.steadyImageDataGridViewTextBoxColumn,
            this.blinkOnImageDataGridViewTextBoxColumn,
            this.blinkOffImageDataGridViewTextBoxColumn});
      this.aspectsGrid.DataSource = this.aspectsBindingSource;
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      dataGridViewCellStyle3.ForeColor = System.Drawing.Color.RoyalBlue;
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.aspectsGrid.DefaultCellStyle = dataGridViewCellStyle3;
      this.aspectsGrid.MultiSelect = false;
      this.aspectsGrid.Name = "aspectsGrid";
      this.aspectsGrid.RowTemplate.Height = 64;
      this.aspectsGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.aspectsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      this.TheTooltip.SetToolTip(this.aspectsGrid, resources.GetString("aspectsGrid.ToolTip"));
      this.aspectsGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.aspectsGrid_CellBeginEdit);
      this.aspectsGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.aspectsGrid_CellDoubleClick);
      this.aspectsGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.aspectsGrid_CellEndEdit);
      this.aspectsGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.aspectsGrid_CellMouseDown);
      this.aspectsGrid.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.aspectsGrid_DataBindingComplete);
      this.aspectsGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.aspectsGrid_DataError);
      this.aspectsGrid.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.aspectsGrid_RowHeaderMouseClick);
      this.aspectsGrid.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.aspectsGrid_UserAddedRow);
      this.aspectsGrid.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.aspectsGrid_UserDeletedRow);
      // 
      // aspectDataGridViewTextBoxColumn
      // 
      this.aspectDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.aspectDataGridViewTextBoxColumn.DataPropertyName = "Aspect";
      dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
      this.aspectDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
      resources.ApplyResources(this.aspectDataGridViewTextBoxColumn, "aspectDataGridViewTextBoxColumn");
      this.aspectDataGridViewTextBoxColumn.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.aspectDataGridViewTextBoxColumn.Name = "aspectDataGridViewTextBoxColumn";
      this.aspectDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      // 
      // Filler2
      // 
      this.Filler2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      dataGridViewCellStyle5.ForeColor = System.Drawing.Color.White;
      this.Filler2.DefaultCellStyle = dataGridViewCellStyle5;
      resources.ApplyResources(this.Filler2, "Filler2");
      this.Filler2.Name = "Filler2";
      // 
      // SteadyPicture
      // 
      this.SteadyPicture.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.SteadyPicture.ContextMenuStrip = this.imageCellContextMenu;
      dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle6.NullValue = null;
      this.SteadyPicture.DefaultCellStyle = dataGridViewCellStyle6;
      resources.ApplyResources(this.SteadyPicture, "SteadyPicture");
      this.SteadyPicture.Image = global::SolriRo.Properties.Resources.EmptyAspect;
      this.SteadyPicture.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
      this.SteadyPicture.Name = "SteadyPicture";
      // 
      // BlinkOn
      // 
      this.BlinkOn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.BlinkOn.ContextMenuStrip = this.imageCellContextMenu;
      dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle7.NullValue = null;
      this.BlinkOn.DefaultCellStyle = dataGridViewCellStyle7;
      resources.ApplyResources(this.BlinkOn, "BlinkOn");
      this.BlinkOn.Image = global::SolriRo.Properties.Resources.EmptyAspect;
      this.BlinkOn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
      this.BlinkOn.Name = "BlinkOn";
      this.BlinkOn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.BlinkOn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      // 
      // BlinkOff
      // 
      this.BlinkOff.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.BlinkOff.ContextMenuStrip = this.imageCellContextMenu;
      dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle8.NullValue = null;
      this.BlinkOff.DefaultCellStyle = dataGridViewCellStyle8;
      resources.ApplyResources(this.BlinkOff, "BlinkOff");
      this.BlinkOff.Image = global::SolriRo.Properties.Resources.EmptyAspect;
      this.BlinkOff.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
      this.BlinkOff.Name = "BlinkOff";
      // 
      // Filler
      // 
      this.Filler.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.Filler, "Filler");
      this.Filler.Name = "Filler";
      // 
      // steadyImageDataGridViewTextBoxColumn
      // 
      this.steadyImageDataGridViewTextBoxColumn.DataPropertyName = "SteadyImage";
      resources.ApplyResources(this.steadyImageDataGridViewTextBoxColumn, "steadyImageDataGridViewTextBoxColumn");
      this.steadyImageDataGridViewTextBoxColumn.Name = "steadyImageDataGridViewTextBoxColumn";
      // 
      // blinkOffImageDataGridViewTextBoxColumn
      // 
      this.blinkOffImageDataGridViewTextBoxColumn.DataPropertyName = "BlinkOffImage";
      resources.ApplyResources(this.blinkOffImageDataGridViewTextBoxColumn, "blinkOffImageDataGridViewTextBoxColumn");
      this.blinkOffImageDataGridViewTextBoxColumn.Name = "blinkOffImageDataGridViewTextBoxColumn";
      // 
      // blinkOnImageDataGridViewTextBoxColumn
      // 
      this.blinkOnImageDataGridViewTextBoxColumn.DataPropertyName = "BlinkOnImage";
      resources.ApplyResources(this.blinkOnImageDataGridViewTextBoxColumn, "blinkOnImageDataGridViewTextBoxColumn");
      this.blinkOnImageDataGridViewTextBoxColumn.Name = "blinkOnImageDataGridViewTextBoxColumn";
      // 
      // rowContextMenuStrip
      // 
      resources.ApplyResources(this.rowContextMenuStrip, "rowContextMenuStrip");
      this.rowContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.rowContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteRowToolStripMenuItem,
            this.insertRowToolStripMenuItem,
            this.upRowToolStripMenuItem,
            this.downRowToolStripMenuItem});
      this.rowContextMenuStrip.Name = "rowContextMenuStrip";
      this.TheTooltip.SetToolTip(this.rowContextMenuStrip, resources.GetString("rowContextMenuStrip.ToolTip"));
      // 
      // deleteRowToolStripMenuItem
      // 
      resources.ApplyResources(this.deleteRowToolStripMenuItem, "deleteRowToolStripMenuItem");
      this.deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
      this.deleteRowToolStripMenuItem.Click += new System.EventHandler(this.deleteRowToolStripMenuItem_Click);
      // 
      // insertRowToolStripMenuItem
      // 
      resources.ApplyResources(this.insertRowToolStripMenuItem, "insertRowToolStripMenuItem");
      this.insertRowToolStripMenuItem.Name = "insertRowToolStripMenuItem";
      this.insertRowToolStripMenuItem.Click += new System.EventHandler(this.insertRowToolStripMenuItem_Click);
      // 
      // upRowToolStripMenuItem
      // 
      resources.ApplyResources(this.upRowToolStripMenuItem, "upRowToolStripMenuItem");
      this.upRowToolStripMenuItem.Image = global::SolriRo.Properties.Resources.arrow_up_blue;
      this.upRowToolStripMenuItem.Name = "upRowToolStripMenuItem";
      this.upRowToolStripMenuItem.Click += new System.EventHandler(this.upRowToolStripMenuItem_Click);
      // 
      // downRowToolStripMenuItem
      // 
      resources.ApplyResources(this.downRowToolStripMenuItem, "downRowToolStripMenuItem");
      this.downRowToolStripMenuItem.Image = global::SolriRo.Properties.Resources.arrow_down_blue;
      this.downRowToolStripMenuItem.Name = "downRowToolStripMenuItem";
      this.downRowToolStripMenuItem.Click += new System.EventHandler(this.downRowToolStripMenuItem_Click);
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      dataGridViewCellStyle9.ForeColor = System.Drawing.Color.White;
      this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle9;
      resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      // 
      // dataGridViewTextBoxColumn2
      // 
      this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      // 
      // dataGridViewTextBoxColumn3
      // 
      this.dataGridViewTextBoxColumn3.DataPropertyName = "SteadyImage";
      resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
      this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
      // 
      // dataGridViewTextBoxColumn4
      // 
      this.dataGridViewTextBoxColumn4.DataPropertyName = "BlinkOffImage";
      resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
      this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
      // 
      // dataGridViewTextBoxColumn5
      // 
      this.dataGridViewTextBoxColumn5.DataPropertyName = "BlinkOnImage";
      resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
      this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
      // 
      // ImportButton
      // 
      resources.ApplyResources(this.ImportButton, "ImportButton");
      this.ImportButton.FlatAppearance.BorderSize = 0;
      this.ImportButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
      this.ImportButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(251)))));
      this.ImportButton.ForeColor = System.Drawing.Color.Black;
      this.ImportButton.Image = global::SolriRo.Properties.Resources.import_flat_orange;
      this.ImportButton.Name = "ImportButton";
      this.TheTooltip.SetToolTip(this.ImportButton, resources.GetString("ImportButton.ToolTip"));
      this.ImportButton.UseVisualStyleBackColor = true;
      this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
      // 
      // ExportButton
      // 
      resources.ApplyResources(this.ExportButton, "ExportButton");
      this.ExportButton.FlatAppearance.BorderSize = 0;
      this.ExportButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
      this.ExportButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(251)))));
      this.ExportButton.ForeColor = System.Drawing.Color.Black;
      this.ExportButton.Image = global::SolriRo.Properties.Resources.export_flat_green;
      this.ExportButton.Name = "ExportButton";
      this.TheTooltip.SetToolTip(this.ExportButton, resources.GetString("ExportButton.ToolTip"));
      this.ExportButton.UseVisualStyleBackColor = true;
      this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
      // 
      // openImportFileDialog
      // 
      resources.ApplyResources(this.openImportFileDialog, "openImportFileDialog");
      this.openImportFileDialog.RestoreDirectory = true;
      // 
      // saveExportFileDialog
      // 
      resources.ApplyResources(this.saveExportFileDialog, "saveExportFileDialog");
      this.saveExportFileDialog.RestoreDirectory = true;
      // 
      // signalRadio
      // 
      resources.ApplyResources(this.signalRadio, "signalRadio");
      this.signalRadio.FlatAppearance.BorderSize = 0;
      this.signalRadio.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
      this.signalRadio.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.signalRadio.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.signalRadio.ImageList = this.RadioImageList;
      this.signalRadio.Name = "signalRadio";
      this.signalRadio.TabStop = true;
      this.signalRadio.Tag = "Update";
      this.TheTooltip.SetToolTip(this.signalRadio, resources.GetString("signalRadio.ToolTip"));
      this.signalRadio.UseVisualStyleBackColor = true;
      this.signalRadio.CheckedChanged += new System.EventHandler(this.signalRadio_CheckedChanged);
      // 
      // switchRadio
      // 
      resources.ApplyResources(this.switchRadio, "switchRadio");
      this.switchRadio.FlatAppearance.BorderSize = 0;
      this.switchRadio.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
      this.switchRadio.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.switchRadio.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.switchRadio.ImageList = this.RadioImageList;
      this.switchRadio.Name = "switchRadio";
      this.switchRadio.TabStop = true;
      this.switchRadio.Tag = "Update";
      this.TheTooltip.SetToolTip(this.switchRadio, resources.GetString("switchRadio.ToolTip"));
      this.switchRadio.UseVisualStyleBackColor = true;
      this.switchRadio.CheckedChanged += new System.EventHandler(this.signalRadio_CheckedChanged);
      // 
      // Aspect_Props
      // 
      resources.ApplyResources(this, "$this");
      this.ContextMenuStrip = null;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "Aspect_Props";
      this.TheTooltip.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.Controls.SetChildIndex(this.Content_Panel, 0);
      this.Controls.SetChildIndex(this.Button_Panel, 0);
      this.MainGroup.ResumeLayout(false);
      this.MainGroup.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).EndInit();
      this.Button_Panel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.Property_Image)).EndInit();
      this.Content_Panel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.addressNumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonPanelConfigBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.aspectsBindingSource)).EndInit();
      this.imageCellContextMenu.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.aspectsGrid)).EndInit();
      this.rowContextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    private System.Windows.Forms.NumericUpDown addressNumber;
    private System.Windows.Forms.Label address_Label;
    private System.Windows.Forms.BindingSource buttonPanelConfigBindingSource;
    /// <summary>
    /// Handlers address cells by index, so reordering its columns breaks the column+4 pairing.
    /// </summary>
    private System.Windows.Forms.DataGridView aspectsGrid;
    private System.Windows.Forms.BindingSource aspectsBindingSource;
    private System.Windows.Forms.OpenFileDialog openImageFileDialog;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
    private System.Windows.Forms.ContextMenuStrip imageCellContextMenu;
    private System.Windows.Forms.ToolStripMenuItem choosePictureToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem clearPictureToolStripMenuItem;
    private System.Windows.Forms.Button ImportButton;
    private System.Windows.Forms.Button ExportButton;
    private System.Windows.Forms.OpenFileDialog openImportFileDialog;
    private System.Windows.Forms.SaveFileDialog saveExportFileDialog;
    private System.Windows.Forms.ContextMenuStrip rowContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem deleteRowToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem insertRowToolStripMenuItem;
    /// <summary>
    /// Column 0, bound to Aspect, edited with a numeric up-down whose maximum is 255.
    /// </summary>
    private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn aspectDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn Filler2;
    /// <summary>
    /// Column 2; its path is column 6 (SteadyImage).
    /// </summary>
    private System.Windows.Forms.DataGridViewImageColumn SteadyPicture;
    /// <summary>
    /// Column 3; its path is column 7 (BlinkOnImage), even though the fields below list BlinkOff
    /// first.
    /// </summary>
    private System.Windows.Forms.DataGridViewImageColumn BlinkOn;
    /// <summary>
    /// Column 4; its path is column 8 (BlinkOffImage).
    /// </summary>
    private System.Windows.Forms.DataGridViewImageColumn BlinkOff;
    private System.Windows.Forms.DataGridViewTextBoxColumn Filler;
    /// <summary>
    /// Holds the relative or absolute file name that DataBindingComplete and PickImage turn into
    /// the bitmap of column 2.
    /// </summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn steadyImageDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn blinkOffImageDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn blinkOnImageDataGridViewTextBoxColumn;
    private System.Windows.Forms.ToolStripMenuItem upRowToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem downRowToolStripMenuItem;
    private System.Windows.Forms.RadioButton switchRadio;
    private System.Windows.Forms.RadioButton signalRadio;
    #endregion

  }
}
