using System.Windows.Forms;
using GALBEVIA.Common.Controls.SortingAndFiltering;

namespace GALBEVIA.Common.Controls.DataGridViewExtensions.ColumnHeader
{
    /// <summary>
    /// Nagłówek kolumny MeldanoDataGridView: pamięta, czy kolumnę można sortować i filtrować,
    /// jej kierunek sortowania (pokazany strzałką) oraz wartość, po której jest filtrowana.
    /// </summary>
    public class MeldanoColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        private SortType _sortType;

        public bool IsSortEnabled { get; set; } = true;

        public bool IsFilterEnabled { get; set; } = true;

        /// <summary>
        /// Wartość (tekst komórki), którą muszą mieć widoczne wiersze; null - kolumna bez filtra.
        /// </summary>
        public string FilterValue { get; set; }

        public SortType SortType
        {
            get => _sortType;
            set
            {
                _sortType = value;
                // A column that cannot be sorted takes no sort glyph.
                if (OwningColumn?.SortMode != DataGridViewColumnSortMode.NotSortable)
                    SortGlyphDirection = value == SortType.Ascending ? SortOrder.Ascending
                    : value == SortType.Descending ? SortOrder.Descending : SortOrder.None;
            }
        }
    }
}
