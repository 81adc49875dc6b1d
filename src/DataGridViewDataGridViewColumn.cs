/*
 * The Channels column of the feedback page's module grid, on the module tab that the page keeps
 * out of the running form: a column of plain text cells.
 */
using System.Windows.Forms;

namespace SolriRo
{
	public class DataGridViewDataGridViewColumn : DataGridViewColumn
	{
		public DataGridViewDataGridViewColumn() : base(new DataGridViewTextBoxCell())
		{
		}
	}
}
