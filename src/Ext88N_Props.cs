/*
 * Feedback-bus settings form that binds its controls to CommandStation.Instance.ext88 through
 * binding sources and sends text commands over the station's COM port. The constructor wires the
 * station's feedback and property events into the live monitor grid, where each row holds eight
 * contacts. The three count spinners keep the contact total and the 16- and 8-contact module
 * counts consistent. A change of the first contact sets a flag that ApplyForm reads to offer
 * renumbering the inputs. SaveToModule and LoadFromModule clear that flag again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace SolriRo
{
	/// <summary>
	/// Property page whose Apply, save and load paths come from PropertyForm; this class overrides
	/// them to add feedback-bus commands.
	/// </summary>
	public class Ext88N_Props : PropertyForm
	{
		/// <summary>
		/// If true, suppresses re-entrant updates between the module count and contact count controls.
		/// </summary>
		private bool _countChanging;
		/// <summary>
		/// Row height saved by CellBeginEdit on the Channels column and put back by CellEndEdit; it
		/// only means something between those two calls.
		/// </summary>
		private int lastHeight;
		/// <summary>
		/// Width of the base column, hidden while a Channels cell is edited and restored when the
		/// edit ends.
		/// </summary>
		private int lastWidth;
		private TabControl tabControl;
		private TabPage tabPage_Monitor;
		private CheckBox S88ScanAtPowerOff;
		private NumericUpDown S88FirstContact;
		private Label firstContactLabel;
		private TabPage tabPage_Settings;
		private NumericUpDown SixteenModuleCount;
		private NumericUpDown EightModuleCount;
		private NumericUpDown S88ContactCount;
		private Label label3;
		private Label label2;
		private Label label1;
		private Label label5;
		private DataGridView s88ContactGrid;
		private BindingSource S88ContactsBindingSource;
		private BindingSource ext88BindingSource;
		private CheckBox S88ReportAfterPowerOn;
		private System.Windows.Forms.Label rsBus_label;
		private System.Windows.Forms.Label fbBus_label;
		private TabPage tabPage_Ext88;
		private NumericUpDown S88ControlCount;
		private Label label7;
		private BindingSource ext88ModulesBindingSource;
		private DataGridView ModuleConfigGrid;
		private BindingSource ext88ModulesBindingSource1;
		private NumericUpDown S88ReportDelay;
		private Label reportDelayLabel;
		private Label milliSecondsLabel;
		private DataGridViewComboBoxColumn moduleTypeDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn moduleBaseDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn Channels;
		private ContextMenuStrip FeedBackContextMenuStrip;
		private ToolStripMenuItem FreezeMenuItem;
		private ToolStripMenuItem LockPageMenuItem;
		/// <summary>
		/// Set whenever the first-contact spinner changes, so ApplyForm can ask about renumbering;
		/// cleared once the values are saved to or loaded from the station.
		/// </summary>
		private bool firstContactChanged = false;
		private TabPage tabPage_ESLink;
		private ES_In_Link_Panel es_In_Link_Panel;
		protected Button RefreshModules;
		private TabPage tabPage_Inputs;
		private InputProps_Panel inputProps_Panel;
		private DataGridViewImageColumn bit0DataGridViewImageColumn;
		private DataGridViewImageColumn bit1DataGridViewImageColumn;
		private DataGridViewImageColumn bit2DataGridViewImageColumn;
		private DataGridViewImageColumn bit3DataGridViewImageColumn;
		private DataGridViewImageColumn bit4DataGridViewImageColumn;
		private DataGridViewImageColumn bit5DataGridViewImageColumn;
		private DataGridViewImageColumn bit6DataGridViewImageColumn;
		private DataGridViewImageColumn bit7DataGridViewImageColumn;
		private DataGridViewTextBoxColumn modDataGridViewTextBoxColumn;
		private Label disclaimer;
		private TextBox scanClockTextBox;
		private Label label4;
		private Label label6;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public Ext88N_Props()
		{
			InitializeComponent();

			tabControl.SelectedTab = tabPage_Settings;

			/* 
			 * Set up tabPage_Inputs
			 */
			inputProps_Panel.Init(0, -1, true, false, 0);
			// The module-configuration tab stays in the designer but is taken out of the running
			// form.
			tabControl.TabPages.Remove(tabPage_Ext88);

			// ValueType must be the enum so that the bound moduleType values match the enum items
			// listed as the combo's choices.
			moduleTypeDataGridViewTextBoxColumn.ValueType = typeof(ext88.ext88Module.ModuleType_t);
			moduleTypeDataGridViewTextBoxColumn.DataSource = Enum.GetValues(typeof(ext88.ext88Module.ModuleType_t));

			// The first-contact spinner and the bus legend labels exist but are hidden, so the
			// first contact can only change through the model.
			S88FirstContact.Visible = false;
			firstContactLabel.Visible = false;
			fbBus_label.Visible = false;
			rsBus_label.Visible = false;

			MainGroup.Text = MainGroup.Text.Replace("ext88", "ES-Link");
			tabControl.TabPages.Remove(tabPage_Ext88);

			/*
			 * Set up a generic binding source for command station properties.
			 */
			ext88BindingSource.Add(CommandStation.Instance.ext88);
			// ext88, xnet and rsbus all feed one handler because the monitor's cell colours depend
			// on the xnet and rsbus contact ranges as well.
			CommandStation.Instance.FeedbackChanged += this.Instance_FeedbackChanged;
			CommandStation.Instance.ext88.PropertyChanged += new PropertyChangedEventHandler(ext88_PropertyChanged);
			CommandStation.Instance.xnet.PropertyChanged += new PropertyChangedEventHandler(ext88_PropertyChanged);
			CommandStation.Instance.rsbus.PropertyChanged += new PropertyChangedEventHandler(ext88_PropertyChanged);
			CommandStation.Instance.ModuleConfigRead += new CommandStation.ModuleConfigHandler(Instance_ModuleConfigRead);
			CommandStation.Instance.SerialNumberChanged += this.Instance_SerialNumberChanged;
			CommandStation.Instance.SerialSuffixChanged += this.Instance_SerialSuffixChanged;
		}
		void Instance_SerialNumberChanged(string serial)
		{
		}
		void Instance_SerialSuffixChanged(string serial)
		{
		}
		void Instance_ModuleConfigRead()
		{
			// The module grid reads through its binding source, so it is reset to show the
			// configuration just read from the station.
			ext88ModulesBindingSource.ResetBindings(false);
		}

		/// <summary>
		/// Field a feedback message from the module
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="feedback"></param>
		/// <param name="state"></param>
		private void Instance_FeedbackChanged(string sender, int feedback, OnOff state, ContactSet.BUS_t bus, int address, char polarity)
		{
			// While Freeze is checked, changes are dropped: neither the ContactSet nor the grid
			// cell is updated.
			if (FreezeMenuItem.Checked)
				return;

			int firstContact = CommandStation.Instance.ext88.S88FirstContact;

			if (CommandStation.Instance.ext88.ContainsContact(feedback))
			{
				// d is the offset from the first contact; each ContactSet and grid row holds eight
				// contacts. With first contact 0 and feedback 13, d is 13, so row 1, bit 5.
				int d = feedback - firstContact;
				ContactSet cont = CommandStation.Instance.ext88.S88Contacts[d / 8];
				DataGridViewRow thisRow = s88ContactGrid.Rows[d / 8];
				Image red = Properties.Resources.media_stop_red___padded;
				Image green = Properties.Resources.media_stop___padded;

				// The bus, address and polarity that reported the change are stored per bit in the
				// row's ContactSet.
				cont.Bus[d % 8] = bus;
				cont.Addr[d % 8] = address;
				cont.Pol[d % 8] = polarity;
				// Off shows the red image and On the green one; the matching Bit property is set
				// true only for On.
				if ((d % 8) == 0) thisRow.Cells[0].Value = (state == OnOff.Off) ? red : green;
				if ((d % 8) == 0) cont.Bit0 = (state == OnOff.On);

				if ((d % 8) == 1) thisRow.Cells[1].Value = (state == OnOff.Off) ? red : green;
				if ((d % 8) == 1) cont.Bit1 = (state == OnOff.On);

				if ((d % 8) == 2) thisRow.Cells[2].Value = (state == OnOff.Off) ? red : green;
				if ((d % 8) == 2) cont.Bit2 = (state == OnOff.On);

				if ((d % 8) == 3) thisRow.Cells[3].Value = (state == OnOff.Off) ? red : green;
				if ((d % 8) == 3) cont.Bit3 = (state == OnOff.On);

				if ((d % 8) == 4) thisRow.Cells[4].Value = (state == OnOff.Off) ? red : green;
				if ((d % 8) == 4) cont.Bit4 = (state == OnOff.On);

				if ((d % 8) == 5) thisRow.Cells[5].Value = (state == OnOff.Off) ? red : green;
				if ((d % 8) == 5) cont.Bit5 = (state == OnOff.On);

				if ((d % 8) == 6) thisRow.Cells[6].Value = (state == OnOff.Off) ? red : green;
				if ((d % 8) == 6) cont.Bit6 = (state == OnOff.On);

				if ((d % 8) == 7) thisRow.Cells[7].Value = (state == OnOff.Off) ? red : green;
				if ((d % 8) == 7) cont.Bit7 = (state == OnOff.On);

				// With Lock page checked, only rows already on screen get selected. The select,
				// clear, select sequence reapplies the selection even when that cell was already
				// selected.
				if (!LockPageMenuItem.Checked || thisRow.Displayed)
				{
					thisRow.Cells[d % 8].Selected = true;
					thisRow.Cells[d % 8].Selected = false;
					thisRow.Cells[d % 8].Selected = true;
				}
				thisRow.Cells[d % 8].Style.Padding = new Padding(15, 4, 14, 4);
			}

		}

		/// <summary>
		/// When the grid becomes visible, this rebuilds every row header, cell colour and tooltip
		/// from the current first contact and bus ranges.
		/// </summary>
		private void s88ContactGrid_VisibleChanged(object sender, EventArgs e)
		{
			if (s88ContactGrid.Visible)
			{
				foreach (DataGridViewRow thisRow in s88ContactGrid.Rows)
				{
					int firstContact = CommandStation.Instance.ext88.S88FirstContact;
					int rb = thisRow.Index * 8;

					// The header shows the 1-based number of the row's first contact. With first
					// contact 0, row 3 gives header 25 and the tooltip "Module 2", since 24 / 16 +
					// 1 = 2.
					thisRow.HeaderCell.Value = (rb + firstContact + 1).ToString();
					thisRow.HeaderCell.ToolTipText = "Module " + ((rb / 16) + 1).ToString();

					for (int i = 0; i < 8; i++)
					{
						// Khaki and Plum match the hidden legend labels. An xnet contact takes
						// Khaki even if rsbus also contains it.
						if (CommandStation.Instance.xnet.ContainsContact(firstContact + rb + i))
							thisRow.Cells[i].Style.BackColor = Color.Khaki;
						else if (CommandStation.Instance.rsbus.ContainsContact(firstContact + rb + i))
							thisRow.Cells[i].Style.BackColor = Color.Plum;
						else
							thisRow.Cells[i].Style.BackColor = thisRow.DefaultCellStyle.BackColor;

						// Even rows are channels 1 to 8 of a 16-contact module and odd rows are 9
						// to 16. Row 3, cell 2 gives "27: module 2.11".
						thisRow.Cells[i].ToolTipText = ((rb + i) + 1).ToString() + ": module " + ((rb / 16) + 1).ToString() +
							"." + ((i + (((rb / 8 & 1) == 0) ? 1 : 9)).ToString());
					}
				}
				// Re-runs the count handler so the module spinners and the Inputs and Monitor tabs
				// follow the current contact count.
				S88ContactCount_ValueChanged(sender, e);
			}
		}

		/// <summary>
		/// Sends three commands in order, each followed by a 100 ms pause, then saves the input
		/// panel. The report delay is sent in tens of milliseconds, so 700 ms goes out as "RD 70".
		/// </summary>
		public override void SaveToModule()
		{
			CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Y:S " + CommandStation.Instance.SerialNumber + " " + CommandStation.Instance.SerialSuffix, "[DEM]");
			CommandStation.Delay(100);
			CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "C:S88 " + "CB " + CommandStation.Instance.ext88.S88FirstContact.ToString() + " CC " + CommandStation.Instance.ext88.S88ContactCount.ToString(), "[DEM]");
			CommandStation.Delay(100);
			CommandStation.Instance.WriteCOMPort(
				CommandStation.Instance.CommandSet + "C:S88 RO " + (CommandStation.Instance.ext88.S88ReportAfterPowerOn ? '1' : '0') +
				" RD " + (CommandStation.Instance.ext88.S88ReportDelay / 10).ToString(), "[DEM]");
			CommandStation.Delay(100);
			inputProps_Panel.SaveToModule();
			firstContactChanged = false;
		}

		public override void SaveToModuleForImport()
		{
			base.SaveToModuleForImport();
		}

		public override void LoadFromModule()
		{
			// The base load runs first, then the bus configuration is queried and the ES-Link
			// panel reloads.
			base.LoadFromModule();
			CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:C:S88", "[DEM]");
			CommandStation.Delay(100);
			es_In_Link_Panel.LoadFromModule();
			firstContactChanged = false;
		}

		protected override void ApplyForm()
		{
			// On the ES-Link tab only that panel is applied; base.ApplyForm is not called.
			if (tabControl.SelectedTab == tabPage_ESLink)
				es_In_Link_Panel.Apply();
			else
			{
				if (firstContactChanged
					&& MessageBox.Show(this, Properties.Resources.AUTO_RENUMBER, this.Text, MessageBoxButtons.YesNo)
					== DialogResult.Yes)
				{
					// Renumbers every s16 input from the first contact: with first contact 16, the
					// inputs get addresses 17, 18, 19 and so on. The station's feedback
					// configuration and input change handling then run before the base apply.
					for (int i = 0; i < CommandStation.Instance.s16.Inputs.Length; i++)
						CommandStation.Instance.s16.Inputs[i].Address = i + (int)S88FirstContact.Value + 1;
					CommandStation.Instance.FeedbackConfig();
					CommandStation.Instance.s16.InputsChange();
				}
				base.ApplyForm();
			}
		}

		private void RefreshModules_Click(object sender, EventArgs e)
		{
			// The button stays disabled while the panel reloads. The form is marked clean
			// afterwards because its values now match the station.
			RefreshModules.Enabled = false;

			es_In_Link_Panel.LoadFromModule();

			RefreshModules.Enabled = true;
			IsDirty = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			RefreshModules.Visible = tabControl.SelectedTab == tabPage_ESLink;

			// With no contacts configured, there is nothing to monitor or set up, so those tabs
			// are removed.
			if (S88ContactCount.Value == 0)
			{
				tabControl.TabPages.Remove(tabPage_Monitor);
				tabControl.TabPages.Remove(tabPage_Inputs);
			}
		}

		public override Image PropertyImage
		{
			get
			{
				// When IsDR is true the base image is used; otherwise the station-specific
				// resource image is shown.
				return CommandStation.Instance.IsDR ? base.PropertyImage : Properties.Resources.YD6016ES_Small;
			}
		}

		private void ext88_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The bound controls and the monitor grid read the model again: Mono's bindings do not
			// follow a model's PropertyChanged.
			ext88BindingSource.ResetBindings(false);
			// Only changes to contact counts or first contacts on any of the three buses matter
			// here; other property names are ignored.
			if (e.PropertyName.Equals("S88Contacts") || e.PropertyName.Equals("R_BusContactCount")
				|| e.PropertyName.Equals("R_BusFirstContact") || e.PropertyName.Equals("RS_ContactCount")
				|| e.PropertyName.Equals("RS_FirstContact") || e.PropertyName.Equals("S88ContactCount")
				|| e.PropertyName.Equals("S88FirstContact"))
			{
				int firstContact = CommandStation.Instance.ext88.S88FirstContact;

				// Re-queries the range from the first contact to first + count only while the
				// monitor tab is on screen. First 0 with count 32 sends "Q:F:0:32".
				if (this.Visible && tabControl.SelectedTab == tabPage_Monitor)
				{
					// Requery this range
					string cmd = "Q:F:";
					CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + cmd + firstContact.ToString() + ":" +
						(firstContact + CommandStation.Instance.ext88.S88ContactCount).ToString(), "[DEM]");
				}
				// The grid restyling only takes effect while the grid is visible.
				s88ContactGrid_VisibleChanged(sender, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The total is 16 per double module plus 8 per single module. If it exceeds the contact
		/// maximum of 256, this spinner steps back one. _countChanging stops that step, and the
		/// contact-count change, from re-entering.
		/// </summary>
		private void SixteenModuleCount_ValueChanged(object sender, EventArgs e)
		{
			if (!_countChanging)
			{
				_countChanging = true;

				decimal total = SixteenModuleCount.Value * 16 + EightModuleCount.Value * 8;
				if (total <= S88ContactCount.Maximum)
					S88ContactCount.Value = CommandStation.Instance.ext88.S88ContactCount = total;
				else
					SixteenModuleCount.Value--;
				_countChanging = false;
			}
		}

		private void EightModuleCount_ValueChanged(object sender, EventArgs e)
		{
			if (!_countChanging)
			{
				_countChanging = true;

				decimal total = SixteenModuleCount.Value * 16 + EightModuleCount.Value * 8;
				if (total <= S88ContactCount.Maximum)
					S88ContactCount.Value = CommandStation.Instance.ext88.S88ContactCount = total;
				else
					EightModuleCount.Value--;
				_countChanging = false;
			}
		}

		/// <summary>
		/// Splits a contact count into modules: a remainder of 9 to 15 counts as one more
		/// 16-contact module, and a remainder of 1 to 8 as one 8-contact module. For example, 40
		/// gives 2 and 1, 44 gives 3 and 0, and 32 gives 2 and 0.
		/// </summary>
		private void S88ContactCount_ValueChanged(object sender, EventArgs e)
		{
			if (!_countChanging)
			{
				_countChanging = true;
				int contacts = (int)S88ContactCount.Value;
				int doubleModules = contacts / 16 + ((contacts % 16) > 8 ? 1 : 0);
				int singleModules = ((contacts % 16) > 8) || ((contacts % 16) < 1) ? 0 : 1;

				SixteenModuleCount.Value = doubleModules;
				EightModuleCount.Value = singleModules;

				_countChanging = false;
			}
			// Runs outside the guard so the tabs follow the count even when a module spinner set
			// it. Re-added tabs go to the end of the tab row.
			if (S88ContactCount.Value != 0)
			{
				if (!tabControl.TabPages.Contains(tabPage_Inputs))
					tabControl.TabPages.Add(tabPage_Inputs);
				if (!tabControl.TabPages.Contains(tabPage_Monitor))
					tabControl.TabPages.Add(tabPage_Monitor);
			}
			else
			{
				if (tabControl.TabPages.Contains(tabPage_Inputs))
					tabControl.TabPages.Remove(tabPage_Inputs);
				if (tabControl.TabPages.Contains(tabPage_Monitor))
					tabControl.TabPages.Remove(tabPage_Monitor);
			}
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			int firstContact = CommandStation.Instance.ext88.S88FirstContact;

			// Entering the monitor tab queries the current state of the whole contact range.
			if (tabControl.SelectedTab == tabPage_Monitor)
				CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:f:" + firstContact.ToString() + ":" +
					(firstContact + CommandStation.Instance.ext88.S88ContactCount).ToString(), "[DEM]");
			RefreshModules.Visible = tabControl.SelectedTab == tabPage_ESLink;
		}

		/// <summary>
		/// Editing column 2 (Channels) hides the base column and stretches the row to fill the grid
		/// below the header, leaving one row's height. Scrolling is turned off with the row at the
		/// top so the nested editor fits. Any edit marks the form dirty.
		/// </summary>
		private void ModuleConfigGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (e.ColumnIndex == 2)
			{
				lastWidth = ModuleConfigGrid.Columns[1].Width;
				ModuleConfigGrid.Columns[1].Width = 0;

				lastHeight = ModuleConfigGrid.Rows[e.RowIndex].Height;
				ModuleConfigGrid.Rows[e.RowIndex].Height = ModuleConfigGrid.Height - ModuleConfigGrid.ColumnHeadersHeight - lastHeight;

				ModuleConfigGrid.ScrollBars = ScrollBars.None;
				ModuleConfigGrid.FirstDisplayedScrollingRowIndex = e.RowIndex;

				ModuleConfigGrid.Rows[e.RowIndex].Cells[0].Style.SelectionBackColor = Color.White;
				ModuleConfigGrid.Rows[e.RowIndex].Cells[0].Style.SelectionForeColor = Color.RoyalBlue;
				ModuleConfigGrid.Rows[e.RowIndex].Cells[1].Style.SelectionBackColor = Color.White;
				ModuleConfigGrid.Rows[e.RowIndex].Cells[1].Style.SelectionForeColor = Color.RoyalBlue;
			}
			base.IsDirty = true;
		}

		/// <summary>
		/// Undoes the layout and selection colours that CellBeginEdit set for the Channels column.
		/// </summary>
		private void ModuleConfigGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == 2)
			{
				ModuleConfigGrid.Columns[1].Width = lastWidth;
				ModuleConfigGrid.Rows[e.RowIndex].Height = lastHeight;

				ModuleConfigGrid.ScrollBars = ScrollBars.Both;

				ModuleConfigGrid.Rows[e.RowIndex].Cells[0].Style.SelectionBackColor = SystemColors.Highlight;
				ModuleConfigGrid.Rows[e.RowIndex].Cells[0].Style.SelectionForeColor = SystemColors.HighlightText;
				ModuleConfigGrid.Rows[e.RowIndex].Cells[1].Style.SelectionBackColor = SystemColors.Highlight;
				ModuleConfigGrid.Rows[e.RowIndex].Cells[1].Style.SelectionForeColor = SystemColors.HighlightText;
			}
			base.IsDirty = true;
		}

		private void ModuleConfigGrid_DeletedRow(object sender, DataGridViewRowEventArgs e)
		{
			base.IsDirty = true;
			// The control-module count follows the number of grid rows left after the user deletes
			// one.
			CommandStation.Instance.ext88.ext88ControlModules = ModuleConfigGrid.Rows.Count;
		}

		private void ModuleConfigGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Only the base column is checked. Empty text passes, while non-numeric text parses to
			// 0 and is rejected. Accepted values run from 1 to 1984, and e.Cancel keeps the editor
			// open until the value is valid.
			if (e.ColumnIndex == 1)
			{
				int baseAddress = 0;

				int.TryParse(e.FormattedValue as string, out baseAddress);

				if (!string.IsNullOrEmpty(e.FormattedValue as string) && (baseAddress < 1 || baseAddress > 1984))
				{
					ModuleConfigGrid.Rows[e.RowIndex].ErrorText = "Base cannot be smaller than 1 or larger than 2045,\r\n please enter a valid Base Address";
					e.Cancel = true;
				}
				else
					ModuleConfigGrid.Rows[e.RowIndex].ErrorText = null;
			}
		}

		/// <summary>
		/// With this handler present, the grid does not show its default data-error dialog.
		/// </summary>
		private void ModuleConfigGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}

		/// <summary>
		/// Adds or removes one module per change. A new module is a DR5028 whose base is the last
		/// base plus 8, or 1 when the list is empty, so a last base of 9 gives 17.
		/// </summary>
		private void S88ControlCount_ValueChanged(object sender, EventArgs e)
		{
			if (S88ControlCount.Value < CommandStation.Instance.ext88.ext88Modules.Count)
			{
				CommandStation.Instance.ext88.ext88Modules.RemoveAt(CommandStation.Instance.ext88.ext88Modules.Count - 1);
				ext88ModulesBindingSource.ResetBindings(false);
			}
			else if (S88ControlCount.Value > CommandStation.Instance.ext88.ext88Modules.Count)
			{
				int newBase = (CommandStation.Instance.ext88.ext88Modules.Count == 0)
					? 1 : CommandStation.Instance.ext88.ext88Modules[CommandStation.Instance.ext88.ext88Modules.Count - 1].moduleBase + 8;

				CommandStation.Instance.ext88.ext88Modules.Add(new ext88.ext88Module()
				{
					moduleType = ext88.ext88Module.ModuleType_t.DR5028,
					moduleBase = newBase
				});

				ext88ModulesBindingSource.ResetBindings(false);
			}
		}

		private void ModuleConfigGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}

		private void ModuleConfigGrid_KeyDown(object sender, KeyEventArgs e)
		{
			// Insert adds a DR5028 module before the first selected row, leaving its base unset,
			// while there are fewer modules than the spinner's maximum of 8.
			if (e.KeyCode == Keys.Insert && CommandStation.Instance.ext88.ext88Modules.Count < S88ControlCount.Maximum)
			{
				CommandStation.Instance.ext88.ext88Modules.Insert(ModuleConfigGrid.SelectedRows[0].Index,
					new ext88.ext88Module()
					{
						moduleType = ext88.ext88Module.ModuleType_t.DR5028
					});
				ext88ModulesBindingSource.ResetBindings(false);
				e.Handled = true;
			}
		}

		private void Checks_CheckedChanged(object sender, EventArgs e)
		{
			// Passes the check change on to PropertyForm's shared check-box handler.
			CheckBox_CheckedChanged(sender, e);
		}

		private void S88FirstContact_ValueChanged(object sender, EventArgs e)
		{
			firstContactChanged = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				CommandStation.Instance.FeedbackChanged -= this.Instance_FeedbackChanged;
				CommandStation.Instance.ext88.PropertyChanged -= new PropertyChangedEventHandler(ext88_PropertyChanged);
				CommandStation.Instance.xnet.PropertyChanged -= new PropertyChangedEventHandler(ext88_PropertyChanged);
				CommandStation.Instance.rsbus.PropertyChanged -= new PropertyChangedEventHandler(ext88_PropertyChanged);
				CommandStation.Instance.ModuleConfigRead -= new CommandStation.ModuleConfigHandler(Instance_ModuleConfigRead);
				CommandStation.Instance.SerialNumberChanged -= this.Instance_SerialNumberChanged;
				CommandStation.Instance.SerialSuffixChanged -= this.Instance_SerialSuffixChanged;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The spinners bound with OnPropertyChanged write to the ext88 model on
		/// every value change, not just when focus leaves them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ext88N_Props));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPage_ESLink = new System.Windows.Forms.TabPage();
			this.es_In_Link_Panel = new SolriRo.ES_In_Link_Panel();
			this.tabPage_Settings = new System.Windows.Forms.TabPage();
			this.label6 = new System.Windows.Forms.Label();
			this.scanClockTextBox = new System.Windows.Forms.TextBox();
			this.ext88BindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.label4 = new System.Windows.Forms.Label();
			this.milliSecondsLabel = new System.Windows.Forms.Label();
			this.S88ReportDelay = new System.Windows.Forms.NumericUpDown();
			this.reportDelayLabel = new System.Windows.Forms.Label();
			this.S88ReportAfterPowerOn = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.S88ScanAtPowerOff = new System.Windows.Forms.CheckBox();
			this.S88FirstContact = new System.Windows.Forms.NumericUpDown();
			this.firstContactLabel = new System.Windows.Forms.Label();
			this.SixteenModuleCount = new System.Windows.Forms.NumericUpDown();
			this.EightModuleCount = new System.Windows.Forms.NumericUpDown();
			this.S88ContactCount = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tabPage_Inputs = new System.Windows.Forms.TabPage();
			this.inputProps_Panel = new SolriRo.InputProps_Panel();
			this.tabPage_Monitor = new System.Windows.Forms.TabPage();
			this.rsBus_label = new System.Windows.Forms.Label();
			this.fbBus_label = new System.Windows.Forms.Label();
			this.s88ContactGrid = new System.Windows.Forms.DataGridView();
			this.bit0DataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.bit1DataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.bit2DataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.bit3DataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.bit4DataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.bit5DataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.bit6DataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.bit7DataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.modDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FeedBackContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.FreezeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LockPageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.S88ContactsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.tabPage_Ext88 = new System.Windows.Forms.TabPage();
			this.ModuleConfigGrid = new System.Windows.Forms.DataGridView();
			this.moduleTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.moduleBaseDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Channels = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ext88ModulesBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.ext88ModulesBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.S88ControlCount = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.RefreshModules = new System.Windows.Forms.Button();
			this.disclaimer = new System.Windows.Forms.Label();
			this.MainGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).BeginInit();
			this.Button_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Property_Image)).BeginInit();
			this.Content_Panel.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPage_ESLink.SuspendLayout();
			this.tabPage_Settings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ext88BindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.S88ReportDelay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.S88FirstContact)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SixteenModuleCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EightModuleCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.S88ContactCount)).BeginInit();
			this.tabPage_Inputs.SuspendLayout();
			this.tabPage_Monitor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.s88ContactGrid)).BeginInit();
			this.FeedBackContextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.S88ContactsBindingSource)).BeginInit();
			this.tabPage_Ext88.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ModuleConfigGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ext88ModulesBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ext88ModulesBindingSource1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.S88ControlCount)).BeginInit();
			this.SuspendLayout();
			// 
			// MainGroup
			// 
			this.MainGroup.Controls.Add(this.tabControl);
			resources.ApplyResources(this.MainGroup, "MainGroup");
			// 
			// Button_Panel
			// 
			this.Button_Panel.Controls.Add(this.disclaimer);
			this.Button_Panel.Controls.Add(this.RefreshModules);
			resources.ApplyResources(this.Button_Panel, "Button_Panel");
			this.Button_Panel.Controls.SetChildIndex(this.Help_Button, 0);
			this.Button_Panel.Controls.SetChildIndex(this.Cancel_Button, 0);
			this.Button_Panel.Controls.SetChildIndex(this.Apply_Button, 0);
			this.Button_Panel.Controls.SetChildIndex(this.RefreshModules, 0);
			this.Button_Panel.Controls.SetChildIndex(this.disclaimer, 0);
			// 
			// Apply_Button
			// 
			this.Apply_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.Apply_Button.FlatAppearance.BorderSize = 0;
			this.Apply_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
			this.Apply_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
			resources.ApplyResources(this.Apply_Button, "Apply_Button");
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.Cancel_Button.FlatAppearance.BorderSize = 0;
			this.Cancel_Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
			this.Cancel_Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
			resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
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
			this.TheTooltip.SetToolTip(this.Help_Button, resources.GetString("Help_Button.ToolTip"));
			// 
			// tabControl
			// 
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Controls.Add(this.tabPage_ESLink);
			this.tabControl.Controls.Add(this.tabPage_Settings);
			this.tabControl.Controls.Add(this.tabPage_Inputs);
			this.tabControl.Controls.Add(this.tabPage_Monitor);
			this.tabControl.Controls.Add(this.tabPage_Ext88);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabPage_ESLink
			// 
			this.tabPage_ESLink.Controls.Add(this.es_In_Link_Panel);
			resources.ApplyResources(this.tabPage_ESLink, "tabPage_ESLink");
			this.tabPage_ESLink.Name = "tabPage_ESLink";
			this.tabPage_ESLink.UseVisualStyleBackColor = true;
			// 
			// es_In_Link_Panel
			// 
			resources.ApplyResources(this.es_In_Link_Panel, "es_In_Link_Panel");
			this.es_In_Link_Panel.Name = "es_In_Link_Panel";
			// 
			// tabPage_Settings
			// 
			this.tabPage_Settings.Controls.Add(this.label6);
			this.tabPage_Settings.Controls.Add(this.scanClockTextBox);
			this.tabPage_Settings.Controls.Add(this.label4);
			this.tabPage_Settings.Controls.Add(this.milliSecondsLabel);
			this.tabPage_Settings.Controls.Add(this.S88ReportDelay);
			this.tabPage_Settings.Controls.Add(this.reportDelayLabel);
			this.tabPage_Settings.Controls.Add(this.S88ReportAfterPowerOn);
			this.tabPage_Settings.Controls.Add(this.label5);
			this.tabPage_Settings.Controls.Add(this.S88ScanAtPowerOff);
			this.tabPage_Settings.Controls.Add(this.S88FirstContact);
			this.tabPage_Settings.Controls.Add(this.firstContactLabel);
			this.tabPage_Settings.Controls.Add(this.SixteenModuleCount);
			this.tabPage_Settings.Controls.Add(this.EightModuleCount);
			this.tabPage_Settings.Controls.Add(this.S88ContactCount);
			this.tabPage_Settings.Controls.Add(this.label3);
			this.tabPage_Settings.Controls.Add(this.label2);
			this.tabPage_Settings.Controls.Add(this.label1);
			resources.ApplyResources(this.tabPage_Settings, "tabPage_Settings");
			this.tabPage_Settings.Name = "tabPage_Settings";
			this.tabPage_Settings.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// scanClockTextBox
			// 
			this.scanClockTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.scanClockTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.ext88BindingSource, "S88ScanClock", true));
			resources.ApplyResources(this.scanClockTextBox, "scanClockTextBox");
			this.scanClockTextBox.Name = "scanClockTextBox";
			this.scanClockTextBox.ReadOnly = true;
			this.scanClockTextBox.Tag = "Update";
			// 
			// ext88BindingSource
			// 
			this.ext88BindingSource.DataSource = typeof(SolriRo.ext88);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// milliSecondsLabel
			// 
			resources.ApplyResources(this.milliSecondsLabel, "milliSecondsLabel");
			this.milliSecondsLabel.Name = "milliSecondsLabel";
			// 
			// S88ReportDelay
			// 
			this.S88ReportDelay.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.ext88BindingSource, "S88ReportDelay", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.S88ReportDelay.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			resources.ApplyResources(this.S88ReportDelay, "S88ReportDelay");
			this.S88ReportDelay.Maximum = new decimal(new int[] {
            2500,
            0,
            0,
            0});
			this.S88ReportDelay.Name = "S88ReportDelay";
			this.S88ReportDelay.Tag = "Update";
			this.TheTooltip.SetToolTip(this.S88ReportDelay, resources.GetString("S88ReportDelay.ToolTip"));
			this.S88ReportDelay.Value = new decimal(new int[] {
            700,
            0,
            0,
            0});
			// 
			// reportDelayLabel
			// 
			resources.ApplyResources(this.reportDelayLabel, "reportDelayLabel");
			this.reportDelayLabel.Name = "reportDelayLabel";
			// 
			// S88ReportAfterPowerOn
			// 
			resources.ApplyResources(this.S88ReportAfterPowerOn, "S88ReportAfterPowerOn");
			this.S88ReportAfterPowerOn.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.ext88BindingSource, "S88ReportAfterPowerOn", true));
			this.S88ReportAfterPowerOn.FlatAppearance.BorderSize = 0;
			this.S88ReportAfterPowerOn.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.S88ReportAfterPowerOn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.S88ReportAfterPowerOn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.S88ReportAfterPowerOn.ImageList = this.CheckBoxImageList;
			this.S88ReportAfterPowerOn.Name = "S88ReportAfterPowerOn";
			this.S88ReportAfterPowerOn.Tag = "Update";
			this.TheTooltip.SetToolTip(this.S88ReportAfterPowerOn, resources.GetString("S88ReportAfterPowerOn.ToolTip"));
			this.S88ReportAfterPowerOn.UseVisualStyleBackColor = true;
			this.S88ReportAfterPowerOn.CheckedChanged += new System.EventHandler(this.Checks_CheckedChanged);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.ForeColor = System.Drawing.Color.Black;
			this.label5.Name = "label5";
			// 
			// S88ScanAtPowerOff
			// 
			resources.ApplyResources(this.S88ScanAtPowerOff, "S88ScanAtPowerOff");
			this.S88ScanAtPowerOff.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.ext88BindingSource, "S88ScanAtPowerOff", true));
			this.S88ScanAtPowerOff.FlatAppearance.BorderSize = 0;
			this.S88ScanAtPowerOff.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.S88ScanAtPowerOff.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.S88ScanAtPowerOff.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.S88ScanAtPowerOff.ImageList = this.CheckBoxImageList;
			this.S88ScanAtPowerOff.Name = "S88ScanAtPowerOff";
			this.S88ScanAtPowerOff.Tag = "Update";
			this.S88ScanAtPowerOff.UseVisualStyleBackColor = true;
			this.S88ScanAtPowerOff.CheckedChanged += new System.EventHandler(this.Checks_CheckedChanged);
			// 
			// S88FirstContact
			// 
			this.S88FirstContact.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.ext88BindingSource, "S88FirstContact", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			resources.ApplyResources(this.S88FirstContact, "S88FirstContact");
			this.S88FirstContact.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
			this.S88FirstContact.Name = "S88FirstContact";
			this.S88FirstContact.Tag = "Update";
			this.TheTooltip.SetToolTip(this.S88FirstContact, resources.GetString("S88FirstContact.ToolTip"));
			this.S88FirstContact.ValueChanged += new System.EventHandler(this.S88FirstContact_ValueChanged);
			// 
			// firstContactLabel
			// 
			resources.ApplyResources(this.firstContactLabel, "firstContactLabel");
			this.firstContactLabel.Name = "firstContactLabel";
			// 
			// SixteenModuleCount
			// 
			resources.ApplyResources(this.SixteenModuleCount, "SixteenModuleCount");
			this.SixteenModuleCount.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
			this.SixteenModuleCount.Name = "SixteenModuleCount";
			this.SixteenModuleCount.Tag = "";
			this.TheTooltip.SetToolTip(this.SixteenModuleCount, resources.GetString("SixteenModuleCount.ToolTip"));
			this.SixteenModuleCount.ValueChanged += new System.EventHandler(this.SixteenModuleCount_ValueChanged);
			// 
			// EightModuleCount
			// 
			resources.ApplyResources(this.EightModuleCount, "EightModuleCount");
			this.EightModuleCount.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
			this.EightModuleCount.Name = "EightModuleCount";
			this.EightModuleCount.Tag = "";
			this.TheTooltip.SetToolTip(this.EightModuleCount, resources.GetString("EightModuleCount.ToolTip"));
			this.EightModuleCount.ValueChanged += new System.EventHandler(this.EightModuleCount_ValueChanged);
			// 
			// S88ContactCount
			// 
			this.S88ContactCount.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.ext88BindingSource, "S88ContactCount", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			resources.ApplyResources(this.S88ContactCount, "S88ContactCount");
			this.S88ContactCount.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
			this.S88ContactCount.Name = "S88ContactCount";
			this.S88ContactCount.Tag = "Update";
			this.TheTooltip.SetToolTip(this.S88ContactCount, resources.GetString("S88ContactCount.ToolTip"));
			this.S88ContactCount.ValueChanged += new System.EventHandler(this.S88ContactCount_ValueChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// tabPage_Inputs
			// 
			this.tabPage_Inputs.Controls.Add(this.inputProps_Panel);
			resources.ApplyResources(this.tabPage_Inputs, "tabPage_Inputs");
			this.tabPage_Inputs.Name = "tabPage_Inputs";
			this.tabPage_Inputs.UseVisualStyleBackColor = true;
			// 
			// inputProps_Panel
			// 
			resources.ApplyResources(this.inputProps_Panel, "inputProps_Panel");
			this.inputProps_Panel.ForeColor = System.Drawing.Color.RoyalBlue;
			this.inputProps_Panel.Name = "inputProps_Panel";
			// 
			// tabPage_Monitor
			// 
			this.tabPage_Monitor.Controls.Add(this.rsBus_label);
			this.tabPage_Monitor.Controls.Add(this.fbBus_label);
			this.tabPage_Monitor.Controls.Add(this.s88ContactGrid);
			resources.ApplyResources(this.tabPage_Monitor, "tabPage_Monitor");
			this.tabPage_Monitor.Name = "tabPage_Monitor";
			this.tabPage_Monitor.UseVisualStyleBackColor = true;
			// 
			// rsBus_label
			// 
			resources.ApplyResources(this.rsBus_label, "rsBus_label");
			this.rsBus_label.BackColor = System.Drawing.Color.Plum;
			this.rsBus_label.ForeColor = System.Drawing.Color.Black;
			this.rsBus_label.Name = "rsBus_label";
			// 
			// fbBus_label
			// 
			resources.ApplyResources(this.fbBus_label, "fbBus_label");
			this.fbBus_label.BackColor = System.Drawing.Color.Khaki;
			this.fbBus_label.ForeColor = System.Drawing.Color.Black;
			this.fbBus_label.Name = "fbBus_label";
			// 
			// s88ContactGrid
			// 
			this.s88ContactGrid.AllowUserToAddRows = false;
			this.s88ContactGrid.AllowUserToDeleteRows = false;
			this.s88ContactGrid.AllowUserToResizeRows = false;
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle8.BackColor = System.Drawing.Color.PowderBlue;
			this.s88ContactGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle8;
			resources.ApplyResources(this.s88ContactGrid, "s88ContactGrid");
			this.s88ContactGrid.AutoGenerateColumns = false;
			this.s88ContactGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.s88ContactGrid.BackgroundColor = System.Drawing.Color.White;
			this.s88ContactGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle14.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.SkyBlue;
			dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.s88ContactGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle14;
			this.s88ContactGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.s88ContactGrid.ColumnHeadersVisible = false;
			this.s88ContactGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.bit0DataGridViewImageColumn,
            this.bit1DataGridViewImageColumn,
            this.bit2DataGridViewImageColumn,
            this.bit3DataGridViewImageColumn,
            this.bit4DataGridViewImageColumn,
            this.bit5DataGridViewImageColumn,
            this.bit6DataGridViewImageColumn,
            this.bit7DataGridViewImageColumn,
            this.modDataGridViewTextBoxColumn});
			this.s88ContactGrid.ContextMenuStrip = this.FeedBackContextMenuStrip;
			this.s88ContactGrid.DataSource = this.S88ContactsBindingSource;
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle9.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle9.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dataGridViewCellStyle9.ForeColor = System.Drawing.Color.RoyalBlue;
			dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.DeepSkyBlue;
			dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.s88ContactGrid.DefaultCellStyle = dataGridViewCellStyle9;
			this.s88ContactGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.s88ContactGrid.GridColor = System.Drawing.Color.RoyalBlue;
			this.s88ContactGrid.MultiSelect = false;
			this.s88ContactGrid.Name = "s88ContactGrid";
			this.s88ContactGrid.ReadOnly = true;
			this.s88ContactGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle10.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle10.Format = "N0";
			dataGridViewCellStyle10.NullValue = null;
			dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
			dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.s88ContactGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
			this.s88ContactGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.s88ContactGrid.RowTemplate.Height = 24;
			this.s88ContactGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.s88ContactGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.s88ContactGrid.ShowEditingIcon = false;
			this.s88ContactGrid.ShowRowErrors = false;
			this.s88ContactGrid.VisibleChanged += new System.EventHandler(this.s88ContactGrid_VisibleChanged);
			// 
			// bit0DataGridViewImageColumn
			// 
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle11.NullValue = resources.GetObject("dataGridViewCellStyle3.NullValue");
			dataGridViewCellStyle11.Padding = new System.Windows.Forms.Padding(30);
			this.bit0DataGridViewImageColumn.DefaultCellStyle = dataGridViewCellStyle11;
			resources.ApplyResources(this.bit0DataGridViewImageColumn, "bit0DataGridViewImageColumn");
			this.bit0DataGridViewImageColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
			this.bit0DataGridViewImageColumn.Name = "bit0DataGridViewImageColumn";
			this.bit0DataGridViewImageColumn.ReadOnly = true;
			this.bit0DataGridViewImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.bit0DataGridViewImageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// bit1DataGridViewImageColumn
			// 
			dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle12.NullValue = resources.GetObject("dataGridViewCellStyle4.NullValue");
			dataGridViewCellStyle12.Padding = new System.Windows.Forms.Padding(30);
			this.bit1DataGridViewImageColumn.DefaultCellStyle = dataGridViewCellStyle12;
			resources.ApplyResources(this.bit1DataGridViewImageColumn, "bit1DataGridViewImageColumn");
			this.bit1DataGridViewImageColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
			this.bit1DataGridViewImageColumn.Name = "bit1DataGridViewImageColumn";
			this.bit1DataGridViewImageColumn.ReadOnly = true;
			this.bit1DataGridViewImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.bit1DataGridViewImageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// bit2DataGridViewImageColumn
			// 
			dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle13.NullValue = resources.GetObject("dataGridViewCellStyle5.NullValue");
			dataGridViewCellStyle13.Padding = new System.Windows.Forms.Padding(30);
			this.bit2DataGridViewImageColumn.DefaultCellStyle = dataGridViewCellStyle13;
			resources.ApplyResources(this.bit2DataGridViewImageColumn, "bit2DataGridViewImageColumn");
			this.bit2DataGridViewImageColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
			this.bit2DataGridViewImageColumn.Name = "bit2DataGridViewImageColumn";
			this.bit2DataGridViewImageColumn.ReadOnly = true;
			this.bit2DataGridViewImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.bit2DataGridViewImageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// bit3DataGridViewImageColumn
			// 
			dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle15.NullValue = resources.GetObject("dataGridViewCellStyle6.NullValue");
			dataGridViewCellStyle15.Padding = new System.Windows.Forms.Padding(30);
			this.bit3DataGridViewImageColumn.DefaultCellStyle = dataGridViewCellStyle15;
			resources.ApplyResources(this.bit3DataGridViewImageColumn, "bit3DataGridViewImageColumn");
			this.bit3DataGridViewImageColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
			this.bit3DataGridViewImageColumn.Name = "bit3DataGridViewImageColumn";
			this.bit3DataGridViewImageColumn.ReadOnly = true;
			this.bit3DataGridViewImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.bit3DataGridViewImageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// bit4DataGridViewImageColumn
			// 
			dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle16.NullValue = resources.GetObject("dataGridViewCellStyle7.NullValue");
			dataGridViewCellStyle16.Padding = new System.Windows.Forms.Padding(30);
			this.bit4DataGridViewImageColumn.DefaultCellStyle = dataGridViewCellStyle16;
			resources.ApplyResources(this.bit4DataGridViewImageColumn, "bit4DataGridViewImageColumn");
			this.bit4DataGridViewImageColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
			this.bit4DataGridViewImageColumn.Name = "bit4DataGridViewImageColumn";
			this.bit4DataGridViewImageColumn.ReadOnly = true;
			this.bit4DataGridViewImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.bit4DataGridViewImageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// bit5DataGridViewImageColumn
			// 
			dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle17.NullValue = resources.GetObject("dataGridViewCellStyle8.NullValue");
			dataGridViewCellStyle17.Padding = new System.Windows.Forms.Padding(30);
			this.bit5DataGridViewImageColumn.DefaultCellStyle = dataGridViewCellStyle17;
			resources.ApplyResources(this.bit5DataGridViewImageColumn, "bit5DataGridViewImageColumn");
			this.bit5DataGridViewImageColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
			this.bit5DataGridViewImageColumn.Name = "bit5DataGridViewImageColumn";
			this.bit5DataGridViewImageColumn.ReadOnly = true;
			this.bit5DataGridViewImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.bit5DataGridViewImageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// bit6DataGridViewImageColumn
			// 
			dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle23.NullValue = resources.GetObject("dataGridViewCellStyle9.NullValue");
			dataGridViewCellStyle23.Padding = new System.Windows.Forms.Padding(30);
			this.bit6DataGridViewImageColumn.DefaultCellStyle = dataGridViewCellStyle23;
			resources.ApplyResources(this.bit6DataGridViewImageColumn, "bit6DataGridViewImageColumn");
			this.bit6DataGridViewImageColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
			this.bit6DataGridViewImageColumn.Name = "bit6DataGridViewImageColumn";
			this.bit6DataGridViewImageColumn.ReadOnly = true;
			this.bit6DataGridViewImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.bit6DataGridViewImageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// bit7DataGridViewImageColumn
			// 
			dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle24.NullValue = resources.GetObject("dataGridViewCellStyle10.NullValue");
			dataGridViewCellStyle24.Padding = new System.Windows.Forms.Padding(30);
			this.bit7DataGridViewImageColumn.DefaultCellStyle = dataGridViewCellStyle24;
			resources.ApplyResources(this.bit7DataGridViewImageColumn, "bit7DataGridViewImageColumn");
			this.bit7DataGridViewImageColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
			this.bit7DataGridViewImageColumn.Name = "bit7DataGridViewImageColumn";
			this.bit7DataGridViewImageColumn.ReadOnly = true;
			this.bit7DataGridViewImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.bit7DataGridViewImageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// modDataGridViewTextBoxColumn
			// 
			this.modDataGridViewTextBoxColumn.DataPropertyName = "Mod";
			resources.ApplyResources(this.modDataGridViewTextBoxColumn, "modDataGridViewTextBoxColumn");
			this.modDataGridViewTextBoxColumn.Name = "modDataGridViewTextBoxColumn";
			this.modDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// FeedBackContextMenuStrip
			// 
			this.FeedBackContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.FeedBackContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FreezeMenuItem,
            this.LockPageMenuItem});
			this.FeedBackContextMenuStrip.Name = "FeedBackContextMenuStrip";
			resources.ApplyResources(this.FeedBackContextMenuStrip, "FeedBackContextMenuStrip");
			// 
			// FreezeMenuItem
			// 
			this.FreezeMenuItem.CheckOnClick = true;
			this.FreezeMenuItem.Name = "FreezeMenuItem";
			resources.ApplyResources(this.FreezeMenuItem, "FreezeMenuItem");
			// 
			// LockPageMenuItem
			// 
			this.LockPageMenuItem.CheckOnClick = true;
			this.LockPageMenuItem.Name = "LockPageMenuItem";
			resources.ApplyResources(this.LockPageMenuItem, "LockPageMenuItem");
			// 
			// S88ContactsBindingSource
			// 
			// DataSource before DataMember: Mono drops a DataMember set before the DataSource.
			this.S88ContactsBindingSource.DataSource = this.ext88BindingSource;
			this.S88ContactsBindingSource.DataMember = "S88Contacts";
			// 
			// tabPage_Ext88
			// 
			this.tabPage_Ext88.Controls.Add(this.ModuleConfigGrid);
			this.tabPage_Ext88.Controls.Add(this.S88ControlCount);
			this.tabPage_Ext88.Controls.Add(this.label7);
			resources.ApplyResources(this.tabPage_Ext88, "tabPage_Ext88");
			this.tabPage_Ext88.Name = "tabPage_Ext88";
			this.tabPage_Ext88.UseVisualStyleBackColor = true;
			// 
			// ModuleConfigGrid
			// 
			this.ModuleConfigGrid.AllowUserToAddRows = false;
			this.ModuleConfigGrid.AllowUserToResizeColumns = false;
			this.ModuleConfigGrid.AllowUserToResizeRows = false;
			resources.ApplyResources(this.ModuleConfigGrid, "ModuleConfigGrid");
			this.ModuleConfigGrid.AutoGenerateColumns = false;
			this.ModuleConfigGrid.BackgroundColor = System.Drawing.Color.White;
			this.ModuleConfigGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ModuleConfigGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.moduleTypeDataGridViewTextBoxColumn,
            this.moduleBaseDataGridViewTextBoxColumn,
            this.Channels});
			this.ModuleConfigGrid.DataSource = this.ext88ModulesBindingSource;
			this.ModuleConfigGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.ModuleConfigGrid.GridColor = System.Drawing.Color.RoyalBlue;
			this.ModuleConfigGrid.MultiSelect = false;
			this.ModuleConfigGrid.Name = "ModuleConfigGrid";
			this.ModuleConfigGrid.RowHeadersVisible = false;
			this.ModuleConfigGrid.RowTemplate.Height = 24;
			this.ModuleConfigGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.ModuleConfigGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.ModuleConfigGrid_CellBeginEdit);
			this.ModuleConfigGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ModuleConfigGrid_CellContentClick);
			this.ModuleConfigGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ModuleConfigGrid_CellEndEdit);
			this.ModuleConfigGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.ModuleConfigGrid_CellValidating);
			this.ModuleConfigGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.ModuleConfigGrid_DataError);
			this.ModuleConfigGrid.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.ModuleConfigGrid_DeletedRow);
			this.ModuleConfigGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModuleConfigGrid_KeyDown);
			// 
			// moduleTypeDataGridViewTextBoxColumn
			// 
			this.moduleTypeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.moduleTypeDataGridViewTextBoxColumn.DataPropertyName = "moduleType";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			this.moduleTypeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
			this.moduleTypeDataGridViewTextBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			this.moduleTypeDataGridViewTextBoxColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.moduleTypeDataGridViewTextBoxColumn, "moduleTypeDataGridViewTextBoxColumn");
			this.moduleTypeDataGridViewTextBoxColumn.Name = "moduleTypeDataGridViewTextBoxColumn";
			this.moduleTypeDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.moduleTypeDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// moduleBaseDataGridViewTextBoxColumn
			// 
			this.moduleBaseDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.moduleBaseDataGridViewTextBoxColumn.DataPropertyName = "moduleBase";
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
			this.moduleBaseDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
			resources.ApplyResources(this.moduleBaseDataGridViewTextBoxColumn, "moduleBaseDataGridViewTextBoxColumn");
			this.moduleBaseDataGridViewTextBoxColumn.MaxInputLength = 4;
			this.moduleBaseDataGridViewTextBoxColumn.Name = "moduleBaseDataGridViewTextBoxColumn";
			// 
			// Channels
			// 
			this.Channels.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
			this.Channels.DefaultCellStyle = dataGridViewCellStyle6;
			
			resources.ApplyResources(this.Channels, "Channels");			
			this.Channels.Name = "Channels";
			this.Channels.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Channels.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			
			// 
			// ext88ModulesBindingSource
			// 
			this.ext88ModulesBindingSource.DataSource = this.ext88ModulesBindingSource1;
			// 
			// ext88ModulesBindingSource1
			// 
			// DataSource before DataMember: Mono drops a DataMember set before the DataSource.
			this.ext88ModulesBindingSource1.DataSource = this.ext88BindingSource;
			this.ext88ModulesBindingSource1.DataMember = "ext88Modules";
			// 
			// S88ControlCount
			// 
			this.S88ControlCount.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.ext88BindingSource, "ext88ControlModules", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			resources.ApplyResources(this.S88ControlCount, "S88ControlCount");
			this.S88ControlCount.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
			this.S88ControlCount.Name = "S88ControlCount";
			this.S88ControlCount.Tag = "Update";
			this.TheTooltip.SetToolTip(this.S88ControlCount, resources.GetString("S88ControlCount.ToolTip"));
			this.S88ControlCount.ValueChanged += new System.EventHandler(this.S88ControlCount_ValueChanged);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// RefreshModules
			// 
			resources.ApplyResources(this.RefreshModules, "RefreshModules");
			this.RefreshModules.FlatAppearance.BorderSize = 0;
			this.RefreshModules.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DarkOrange;
			this.RefreshModules.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(241)))), ((int)(((byte)(251)))));
			this.RefreshModules.Image = global::SolriRo.Properties.Resources.redo_flat;
			this.RefreshModules.Name = "RefreshModules";
			this.TheTooltip.SetToolTip(this.RefreshModules, resources.GetString("RefreshModules.ToolTip"));
			this.RefreshModules.UseVisualStyleBackColor = true;
			this.RefreshModules.Click += new System.EventHandler(this.RefreshModules_Click);
			// 
			// disclaimer
			// 
			resources.ApplyResources(this.disclaimer, "disclaimer");
			this.disclaimer.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.disclaimer.Name = "disclaimer";
			// 
			// Ext88N_Props
			// 
			resources.ApplyResources(this, "$this");
			this.ConfigPage = "YD7010=7,8,9,9;YD6016LN=8,8,9;YD6016RB=18,18,19;YD6016ES=6";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "Ext88N_Props";
			this.PropertyLoading = true;
			this.Controls.SetChildIndex(this.Content_Panel, 0);
			this.Controls.SetChildIndex(this.Button_Panel, 0);
			this.MainGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CommandStationBindingSource)).EndInit();
			this.Button_Panel.ResumeLayout(false);
			this.Button_Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Property_Image)).EndInit();
			this.Content_Panel.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPage_ESLink.ResumeLayout(false);
			this.tabPage_Settings.ResumeLayout(false);
			this.tabPage_Settings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ext88BindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.S88ReportDelay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.S88FirstContact)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SixteenModuleCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EightModuleCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.S88ContactCount)).EndInit();
			this.tabPage_Inputs.ResumeLayout(false);
			this.tabPage_Monitor.ResumeLayout(false);
			this.tabPage_Monitor.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.s88ContactGrid)).EndInit();
			this.FeedBackContextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.S88ContactsBindingSource)).EndInit();
			this.tabPage_Ext88.ResumeLayout(false);
			this.tabPage_Ext88.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ModuleConfigGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ext88ModulesBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ext88ModulesBindingSource1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.S88ControlCount)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
