/*
 * Carries a changed column sort to listeners; SortString is built once in the constructor from the
 * column header and the direction.
 */
using System;
using System.Windows.Forms;

namespace GALBEVIA.Common.Controls.SortingAndFiltering
{
    /// <summary>
    /// Zmiana sortowania: kolumna, kierunek i opis w postaci "[Nagłówek] ASC".
    /// </summary>
    public class SortEventArgs : EventArgs
    {
        public DataGridViewColumn Column { get; }
        public SortType SortType { get; }
        public string SortString { get; }

        public SortEventArgs(DataGridViewColumn column, SortType sortType)
        {
            Column = column;
            SortType = sortType;
            // For SortType.None the string is empty and HeaderText is not read, so a null column
            // cannot throw here; otherwise header "Nazwa" with Descending gives "[Nazwa] DESC".
            SortString = sortType == SortType.None ? string.Empty
                : $"[{column.HeaderText}] {(sortType == SortType.Ascending ? "ASC" : "DESC")}";
        }
    }
}
