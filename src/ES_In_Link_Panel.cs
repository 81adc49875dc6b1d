/*
 * The ES-Link tab of the feedback page: one grid row per module on the station's ES link (its
 * number, type, first contact and contact count). LoadFromModule asks "Q:C:ES" and reads the
 * answers "[CS0] C:ES <i> <type> <base> <count>" up to "[CS0] C:ES END" through
 * CommandStation.Parse; Apply sends every row back as "C:ES <i> <type> <base> <count>".
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SolriRo
{
	public class ES_In_Link_Panel : UserControl
	{
		private static readonly Regex moduleLine = new Regex(@"^\[\w+\]\s*C:ES\s+(\d+)\s+(\S+)\s+(\d+)\s+(\d+)");
		private static readonly Regex endLine = new Regex(@"^\[\w+\]\s*C:ES\s+END");
		/// <summary>The modules read so far, filled by the Parse handler (which may run on the reader thread).</summary>
		private readonly List<string[]> modules = new List<string[]>();
		private volatile bool ended;
		private DataGridView ModuleGrid;
		private DataGridViewTextBoxColumn numberColumn;
		private DataGridViewTextBoxColumn typeColumn;
		private DataGridViewTextBoxColumn baseColumn;
		private DataGridViewTextBoxColumn countColumn;

		public ES_In_Link_Panel()
		{
			InitializeComponent();
		}

		/// <summary>Reads the modules on the link from the station (for up to two seconds) into the grid.</summary>
		public void LoadFromModule()
		{
			lock (modules)
			{
				modules.Clear();
				ended = false;
			}
			CommandStation.Instance.Parse += Instance_Parse;
			if (CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "Q:C:ES", "[DEM]"))
				for (int i = 0; i < 200 && !ended; i++)
					CommandStation.Delay(10);
			CommandStation.Instance.Parse -= Instance_Parse;

			ModuleGrid.Rows.Clear();
			lock (modules)
				foreach (string[] module in modules)
					ModuleGrid.Rows.Add(module);
		}

		/// <summary>Sends every module row to the station.</summary>
		public void Apply()
		{
			ModuleGrid.EndEdit();
			foreach (DataGridViewRow row in ModuleGrid.Rows)
				CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "C:ES " + row.Cells[0].Value + " " + row.Cells[1].Value +
					" " + row.Cells[2].Value + " " + row.Cells[3].Value, "[DEM]");
		}

		private void Instance_Parse(string incoming)
		{
			Match m = moduleLine.Match(incoming);
			lock (modules)
			{
				if (m.Success)
					modules.Add(new string[] { m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value });
				else if (endLine.IsMatch(incoming))
					ended = true;
			}
		}

		/// <summary>An edit marks the page dirty, so its Apply button can send it.</summary>
		private void ModuleGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			PropertyForm page = FindForm() as PropertyForm;
			if (page != null)
				page.IsDirty = true;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ES_In_Link_Panel));
			this.ModuleGrid = new System.Windows.Forms.DataGridView();
			this.numberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.typeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.baseColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.countColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.ModuleGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// ModuleGrid
			// 
			this.ModuleGrid.AllowUserToAddRows = false;
			this.ModuleGrid.AllowUserToDeleteRows = false;
			this.ModuleGrid.BackgroundColor = System.Drawing.Color.White;
			this.ModuleGrid.GridColor = System.Drawing.Color.RoyalBlue;
			this.ModuleGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numberColumn,
            this.typeColumn,
            this.baseColumn,
            this.countColumn});
			this.ModuleGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.ModuleGrid.MultiSelect = false;
			this.ModuleGrid.RowHeadersVisible = false;
			resources.ApplyResources(this.ModuleGrid, "ModuleGrid");
			this.ModuleGrid.Name = "ModuleGrid";
			this.ModuleGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ModuleGrid_CellEndEdit);
			// 
			// numberColumn
			// 
			resources.ApplyResources(this.numberColumn, "numberColumn");
			this.numberColumn.Name = "numberColumn";
			this.numberColumn.ReadOnly = true;
			// 
			// typeColumn
			// 
			resources.ApplyResources(this.typeColumn, "typeColumn");
			this.typeColumn.Name = "typeColumn";
			// 
			// baseColumn
			// 
			resources.ApplyResources(this.baseColumn, "baseColumn");
			this.baseColumn.Name = "baseColumn";
			// 
			// countColumn
			// 
			resources.ApplyResources(this.countColumn, "countColumn");
			this.countColumn.Name = "countColumn";
			// 
			// ES_In_Link_Panel
			// 
			this.Controls.Add(this.ModuleGrid);
			resources.ApplyResources(this, "$this");
			this.Name = "ES_In_Link_Panel";
			((System.ComponentModel.ISupportInitialize)(this.ModuleGrid)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
