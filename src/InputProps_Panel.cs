/*
 * The Inputs tab of the feedback page: one grid row per input of the station
 * (CommandStation.Instance.s16.Inputs) with its address, on and off delay, invert and what it
 * sends (the SendWhat choices are Input_Panel's strings, in the order of their numbers). The rows
 * follow the models, so the station's "[CS0] C:IN ..." reports show at once; s16.InputsChanged
 * takes the inputs again, s16.InputsSave sends them. When its page opens it asks the station
 * for its inputs ("Q:C:IN").
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolriRo
{
	public class InputProps_Panel : UserControl
	{
		/// <summary>Index in s16.Inputs of the first input shown.</summary>
		private int firstInput;
		/// <summary>Number of inputs shown; -1 shows every input from the first one on.</summary>
		private int inputCount = -1;
		/// <summary>
		/// What an input sends, by its SendWhat number: 1 is the feedback sensor (the number S16
		/// counts as a contact), 0 an input not used.
		/// </summary>
		private static readonly string[] sendWhat =
		{
			Input_Panel.SendWhatNONE, Input_Panel.SendWhatFEEDBACK, Input_Panel.SendWhatTURNOUT, Input_Panel.SendWhatPOWERON,
			Input_Panel.SendWhatPOWEROFF, Input_Panel.SendWhatPOWERTOGGLE, Input_Panel.SendWhatEMERGENCY, Input_Panel.SendWhatEMERGENCYTOGGLE
		};
		private BindingList<S16_Input> shown = new BindingList<S16_Input>();
		private DataGridView InputGrid;
		private BindingSource InputsBindingSource;
		private DataGridViewTextBoxColumn addressColumn;
		private DataGridViewTextBoxColumn onDelayColumn;
		private DataGridViewTextBoxColumn offDelayColumn;
		private DataGridViewCheckBoxColumn invertColumn;
		private DataGridViewComboBoxColumn sendWhatColumn;
		private IContainer components = null;

		public InputProps_Panel()
		{
			InitializeComponent();

			sendWhatColumn.CellTemplate = new SendWhatCell();
			sendWhatColumn.Items.AddRange(sendWhat);
			InputsBindingSource.DataSource = shown;

			CommandStation.Instance.s16.InputsChanged += S16_InputsChanged;
			CommandStation.Instance.s16.InputsSave += SaveToModule;
		}

		/// <summary>
		/// Shows inputCount inputs (-1: all the rest) from firstInput on, with or without the
		/// address column, read-only or editable, and selects the row selectedInput.
		/// </summary>
		public void Init(int firstInput, int inputCount, bool showAddress, bool readOnly, int selectedInput)
		{
			this.firstInput = firstInput;
			this.inputCount = inputCount;
			addressColumn.Visible = showAddress;
			InputGrid.ReadOnly = readOnly;
			S16_InputsChanged();
			InputsBindingSource.Position = selectedInput;
			// The inputs are asked for as the page opens, before anything is sent back.
			Form page = FindForm();
			if (page != null)
				page.Load += (s, e) => CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:C:IN", "[DEM]");
		}

		/// <summary>Sends every shown input: "C:IN i A addr ON on OFF off INV 0|1 SW sendwhat".</summary>
		public void SaveToModule()
		{
			InputGrid.EndEdit();
			for (int i = 0; i < shown.Count; i++)
				CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "C:IN " + (firstInput + i).ToString() +
					" A " + shown[i].Address.ToString() + " ON " + shown[i].OnDelay.ToString() + " OFF " + shown[i].OffDelay.ToString() +
					" INV " + (shown[i].Invert ? '1' : '0') + " SW " + shown[i].SendWhat.ToString(), "[DEM]");
		}

		/// <summary>Takes the inputs from the model again (they may have been renumbered or replaced).</summary>
		private void S16_InputsChanged()
		{
			S16_Input[] inputs = CommandStation.Instance.s16.Inputs;
			int end = inputCount < 0 ? inputs.Length : Math.Min(inputs.Length, firstInput + inputCount);
			shown.RaiseListChangedEvents = false;
			shown.Clear();
			for (int i = firstInput; i < end; i++)
				shown.Add(inputs[i]);
			shown.RaiseListChangedEvents = true;
			shown.ResetBindings();
		}

		/// <summary>Numbers the rows with the station's input numbers (from 1).</summary>
		private void InputGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			foreach (DataGridViewRow row in InputGrid.Rows)
				row.HeaderCell.Value = (firstInput + row.Index + 1).ToString();
		}

		/// <summary>Shows a SendWhat number as its text.</summary>
		private void InputGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.ColumnIndex == sendWhatColumn.Index && e.Value is int && (int)e.Value >= 0 && (int)e.Value < sendWhat.Length)
			{
				e.Value = sendWhat[(int)e.Value];
				e.FormattingApplied = true;
			}
		}

		/// <summary>
		/// A cell of the SendWhat column: the chosen text goes back into the model as its number
		/// (Mono's grid raises no CellParsing, so the cell parses it itself).
		/// </summary>
		private class SendWhatCell : DataGridViewComboBoxCell
		{
			public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
			{
				return Array.IndexOf(sendWhat, formattedValue);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				CommandStation.Instance.s16.InputsChanged -= S16_InputsChanged;
				CommandStation.Instance.s16.InputsSave -= SaveToModule;
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputProps_Panel));
			this.InputGrid = new System.Windows.Forms.DataGridView();
			this.InputsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.addressColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.onDelayColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.offDelayColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.invertColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.sendWhatColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.InputGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InputsBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// InputGrid
			// 
			this.InputGrid.AllowUserToAddRows = false;
			this.InputGrid.AllowUserToDeleteRows = false;
			this.InputGrid.AutoGenerateColumns = false;
			this.InputGrid.BackgroundColor = System.Drawing.Color.White;
			this.InputGrid.GridColor = System.Drawing.Color.RoyalBlue;
			this.InputGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.addressColumn,
            this.onDelayColumn,
            this.offDelayColumn,
            this.invertColumn,
            this.sendWhatColumn});
			this.InputGrid.DataSource = this.InputsBindingSource;
			this.InputGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.InputGrid.MultiSelect = false;
			resources.ApplyResources(this.InputGrid, "InputGrid");
			this.InputGrid.Name = "InputGrid";
			this.InputGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.InputGrid_CellFormatting);
			this.InputGrid.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.InputGrid_DataBindingComplete);
			// 
			// addressColumn
			// 
			this.addressColumn.DataPropertyName = "Address";
			resources.ApplyResources(this.addressColumn, "addressColumn");
			this.addressColumn.Name = "addressColumn";
			// 
			// onDelayColumn
			// 
			this.onDelayColumn.DataPropertyName = "OnDelay";
			resources.ApplyResources(this.onDelayColumn, "onDelayColumn");
			this.onDelayColumn.Name = "onDelayColumn";
			// 
			// offDelayColumn
			// 
			this.offDelayColumn.DataPropertyName = "OffDelay";
			resources.ApplyResources(this.offDelayColumn, "offDelayColumn");
			this.offDelayColumn.Name = "offDelayColumn";
			// 
			// invertColumn
			// 
			this.invertColumn.DataPropertyName = "Invert";
			resources.ApplyResources(this.invertColumn, "invertColumn");
			this.invertColumn.Name = "invertColumn";
			// 
			// sendWhatColumn
			// 
			this.sendWhatColumn.DataPropertyName = "SendWhat";
			this.sendWhatColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			resources.ApplyResources(this.sendWhatColumn, "sendWhatColumn");
			this.sendWhatColumn.Name = "sendWhatColumn";
			// 
			// InputProps_Panel
			// 
			this.Controls.Add(this.InputGrid);
			resources.ApplyResources(this, "$this");
			this.Name = "InputProps_Panel";
			((System.ComponentModel.ISupportInitialize)(this.InputGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InputsBindingSource)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
