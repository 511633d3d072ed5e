/*
 * Carries a grid cell's position and value plus two column-name strings, and can wrap an existing
 * cell-value event.
 */
using System.Windows.Forms;

namespace GALBEVIA.Common.Controls
{
    public class MeldanoDataGridViewCellValueEventArgs : DataGridViewCellValueEventArgs
    {
        public string ColumnName { get; set; }
        public string ColumnDataPropertyName { get; set; }
        public MeldanoDataGridViewCellValueEventArgs(int columnIndex, int rowIndex) : base(columnIndex, rowIndex)
        {
        }

        public MeldanoDataGridViewCellValueEventArgs(DataGridViewCellValueEventArgs e) : base(e.ColumnIndex, e.RowIndex)
        {
            // Copies the value as well; the two name properties stay null until a caller sets
            // them.
            this.Value = e.Value;
        }
    }
}
