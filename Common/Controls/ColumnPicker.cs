/*
 * Lets the user show or hide the columns of a grid. Each column header is listed with a check box
 * set from its current visibility. When the dialog closes with OK, the checked states are written
 * back to the columns by position. Any other close leaves the columns untouched.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GALBEVIA.Common.Controls
{
    /// <summary>
    /// Okno wyboru widocznych kolumn: zaznaczone kolumny są pokazane, po OK zmiany trafiają do kolumn.
    /// </summary>
    public class ColumnPicker : Form
    {
        private readonly CheckedListBox _clbColumns = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public ColumnPicker(DataGridViewColumnCollection columns, Point location)
        {
            Text = "Kolumny";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.Manual;
            Location = location;
            Size = new Size(220, 260);
            ShowInTaskbar = false;
            // Items are added in collection order, so item i stands for columns[i], which the
            // closing handler relies on.
            foreach (DataGridViewColumn column in columns)
                _clbColumns.Items.Add(column.HeaderText, column.Visible);

            // Each button carries a DialogResult, so a click closes the dialog with that result.
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Text = "Anuluj", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.AddRange(new Control[] { btnOk, btnCancel });
            Controls.AddRange(new Control[] { _clbColumns, buttons });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Visibility changes only on closing, so unchecking items and then cancelling changes
            // nothing.
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK)
                    return;
                for (int i = 0; i < columns.Count; i++)
                    columns[i].Visible = _clbColumns.GetItemChecked(i);
            };
        }
    }
}
