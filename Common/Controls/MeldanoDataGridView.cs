using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GALBEVIA.Common.Controls.DataGridViewExtensions.ColumnHeader;
using GALBEVIA.Common.Controls.Properties;
using GALBEVIA.Common.Controls.SortingAndFiltering;

namespace GALBEVIA.Common.Controls
{
    /// <summary>
    /// DataGridView z sortowaniem i filtrowaniem w nagłówkach kolumn: kliknięcie nagłówka sortuje
    /// wiersze (rosnąco, potem malejąco), prawy przycisk otwiera menu z sortowaniem i listą wartości
    /// kolumny, po której można filtrować. Działa dla kolumn z włączonym filtrowaniem i sortowaniem;
    /// każda dodana kolumna dostaje nagłówek MeldanoColumnHeaderCell.
    /// </summary>
    public class MeldanoDataGridView : DataGridView
    {
        private bool _filterAndSortEnabled = true;
        private bool _applyingFilter;

        [Category("Meldano")]
        [DefaultValue(true)]
        public bool FilterAndSortEnabled
        {
            get => _filterAndSortEnabled;
            set
            {
                _filterAndSortEnabled = value;
                foreach (DataGridViewColumn column in Columns)
                    SetFilterAndSortEnabled(column, value);
            }
        }

        /// <summary>Styl wierszy parzystych.</summary>
        [Category("Meldano")]
        public DataGridViewCellStyle MeldanoAlternatingCellStyle1 { get => RowsDefaultCellStyle; set => RowsDefaultCellStyle = value; }

        /// <summary>Styl wierszy nieparzystych.</summary>
        [Category("Meldano")]
        public DataGridViewCellStyle MeldanoAlternatingCellStyle2 { get => AlternatingRowsDefaultCellStyle; set => AlternatingRowsDefaultCellStyle = value; }

        /// <summary>Warunki filtrów wszystkich kolumn, połączone przez AND; pusty bez filtrów.</summary>
        [Browsable(false)]
        public string FilterString => string.Join(" AND ", FilteredColumns().Select(c => $"[{c.HeaderText}] = '{Header(c).FilterValue}'"));

        public event EventHandler<SortEventArgs> SortingChanged;
        public event EventHandler<FilterEventArgs> FilterStringChanged;
        public event EventHandler<MeldanoDataGridViewCellValueEventArgs> MeldanoCellValueNeeded;

        public void SetFilterAndSortEnabled(DataGridViewColumn column, bool enabled)
        {
            var header = Header(column);
            if (header != null)
                header.IsSortEnabled = header.IsFilterEnabled = enabled;
        }

        /// <summary>
        /// Sortuje wiersze po kolumnie: przez DataGridView.Sort dla wierszy niezwiązanych i list,
        /// które same sortują, w pozostałych listach przez zmianę kolejności ich elementów.
        /// </summary>
        public void SortColumn(DataGridViewColumn column, SortType sortType)
        {
            foreach (DataGridViewColumn other in Columns)
                if (Header(other) != null)
                    Header(other).SortType = SortType.None;
            Header(column).SortType = sortType;

            var direction = sortType == SortType.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            var bindingList = DataSource as IBindingList;
            if (DataSource == null || bindingList?.SupportsSorting == true)
                Sort(column, direction);
            else if (ListBindingHelper.GetList(DataSource, DataMember) is IList list && !list.IsReadOnly && BindingContext != null)
            {
                var property = ListBindingHelper.GetListItemProperties(list).Find(column.DataPropertyName, true);
                if (property == null)
                    return;
                var items = list.Cast<object>();
                var sorted = (direction == ListSortDirection.Ascending
                    ? items.OrderBy(property.GetValue, Comparer<object>.Default)
                    : items.OrderByDescending(property.GetValue, Comparer<object>.Default)).ToList();
                for (int i = 0; i < sorted.Count; i++)
                    list[i] = sorted[i];
                ((CurrencyManager)BindingContext[DataSource, DataMember]).Refresh();
            }
            SortingChanged?.Invoke(this, new SortEventArgs(column, sortType));
        }

        /// <summary>
        /// Pokazuje tylko wiersze, w których kolumna ma tekst value (null zdejmuje filtr kolumny);
        /// filtry kilku kolumn łączą się. Wartość, której nie ma żaden wiersz z pozostałymi filtrami,
        /// nie jest przyjmowana (zostaje poprzedni filtr kolumny), bo wiersz bieżący listy musi
        /// pozostać widoczny.
        /// </summary>
        public void SetFilter(DataGridViewColumn column, string value)
        {
            if (value != null && !FilterValues(column).Contains(value))
                return;
            Header(column).FilterValue = value;
            ApplyFilter();
            FilterStringChanged?.Invoke(this, new FilterEventArgs(FilterString));
        }

        /// <summary>Teksty kolumny w wierszach, które przechodzą filtry pozostałych kolumn.</summary>
        public IEnumerable<string> FilterValues(DataGridViewColumn column) =>
            Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow && Passes(r, FilteredColumns().Where(c => c != column)))
                .Select(r => CellText(r, column)).Distinct().OrderBy(v => v);

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            if (!(e.Column.HeaderCell is MeldanoColumnHeaderCell))
            {
                var headerText = e.Column.HeaderText;
                e.Column.HeaderCell = new MeldanoColumnHeaderCell { IsSortEnabled = _filterAndSortEnabled, IsFilterEnabled = _filterAndSortEnabled };
                e.Column.HeaderText = headerText;
            }
            // The grid sorts by itself on a header click, so the base class must not sort too.
            if (e.Column.SortMode == DataGridViewColumnSortMode.Automatic)
                e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
            base.OnColumnAdded(e);
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            var column = Columns[e.ColumnIndex];
            var header = Header(column);
            if (header == null)
                return;
            if (e.Button == MouseButtons.Left && header.IsSortEnabled)
                SortColumn(column, header.SortType == SortType.Ascending ? SortType.Descending : SortType.Ascending);
            else if (e.Button == MouseButtons.Right && header.IsFilterEnabled)
            {
                var location = GetCellDisplayRectangle(e.ColumnIndex, -1, false).Location;
                location.Offset(e.Location);
                HeaderMenu(column, header).Show(this, location);
            }
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            // New rows come in the order of the source, unfiltered, so no column shows a sort or a
            // filter any more.
            foreach (DataGridViewColumn column in Columns)
                if (Header(column) != null)
                {
                    Header(column).SortType = SortType.None;
                    Header(column).FilterValue = null;
                }
            base.OnDataSourceChanged(e);
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            ApplyFilter();
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            var column = Columns[e.ColumnIndex];
            var args = new MeldanoDataGridViewCellValueEventArgs(e) { ColumnName = column.Name, ColumnDataPropertyName = column.DataPropertyName };
            MeldanoCellValueNeeded?.Invoke(this, args);
            e.Value = args.Value;
        }

        private ContextMenuStrip HeaderMenu(DataGridViewColumn column, MeldanoColumnHeaderCell header)
        {
            var menu = new ContextMenuStrip();
            if (header.IsSortEnabled)
            {
                menu.Items.Add("Sortuj rosnąco", Resources.MenuStrip_OrderASCtxt, (s, a) => SortColumn(column, SortType.Ascending));
                menu.Items.Add("Sortuj malejąco", Resources.MenuStrip_OrderDESCtxt, (s, a) => SortColumn(column, SortType.Descending));
                menu.Items.Add(new ToolStripSeparator());
            }
            menu.Items.Add("(Wszystkie)", Resources.ColumnHeader_UnFiltered, (s, a) => SetFilter(column, null));
            foreach (var value in FilterValues(column))
                ((ToolStripMenuItem)menu.Items.Add(value, null, (s, a) => SetFilter(column, value))).Checked = value == header.FilterValue;
            return menu;
        }

        private void ApplyFilter()
        {
            if (_applyingFilter)
                return;
            _applyingFilter = true;
            var filtered = FilteredColumns().ToList();
            var rows = Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
            // The row at the currency manager's position cannot be hidden, so the position moves to
            // the first row that stays.
            var first = rows.FirstOrDefault(r => Passes(r, filtered));
            if (first != null && DataSource != null && BindingContext != null)
                BindingContext[DataSource, DataMember].Position = first.Index;
            foreach (var row in rows)
                row.Visible = Passes(row, filtered);
            _applyingFilter = false;
        }

        private static bool Passes(DataGridViewRow row, IEnumerable<DataGridViewColumn> filtered) =>
            filtered.All(c => CellText(row, c) == Header(c).FilterValue);

        private IEnumerable<DataGridViewColumn> FilteredColumns() =>
            Columns.Cast<DataGridViewColumn>().Where(c => Header(c)?.FilterValue != null);

        private static MeldanoColumnHeaderCell Header(DataGridViewColumn column) => column.HeaderCell as MeldanoColumnHeaderCell;

        private static string CellText(DataGridViewRow row, DataGridViewColumn column) =>
            row.Cells[column.Index].Value?.ToString() ?? string.Empty;
    }
}
