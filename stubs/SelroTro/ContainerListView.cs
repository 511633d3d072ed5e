// Stand-in for the ERP's list control (SelroTro.Komponenty.TreeList.ContainerListView): a list with
// columns over a WinForms ListView in details view; a click on a column header sorts by that
// column as its SortDataType says. The designer properties the forms set are kept as given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelroTro.Komponenty.TreeList
{
    public enum SortDataType { TEKST, DATA, LICZBA }

    public class ContainerListViewColumn : ColumnHeader
    {
        public SortDataType SortDataType { get; set; }
    }

    public class ContainerListViewItem : ListViewItem
    {
    }

    public class ContainerListView : UserControl
    {
        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private int _sortColumn = -1;
        private bool _sortDescending;

        public ContainerListView()
        {
            Columns = new ContainerListViewColumnCollection(_list);
            Items = new ContainerListViewItemCollection(_list);
            _list.DoubleClick += (s, e) => OnDoubleClick(e);
            _list.ColumnClick += (s, e) => Sort(e.Column);
            Controls.Add(_list);
        }

        public ContainerListViewColumnCollection Columns { get; }
        public ContainerListViewItemCollection Items { get; }
        public ContainerListViewSelectedItemCollection SelectedItems => new ContainerListViewSelectedItemCollection(_list.SelectedItems.Cast<ContainerListViewItem>().ToList());
        public bool AllowMultiSelect { get => _list.MultiSelect; set => _list.MultiSelect = value; }
        public Color BackColorAlternating { get; set; }
        public int DefaultItemHeight { get; set; }
        public bool FilterStronicowanieObslugaWewnetrzna { get; set; }
        public TextBox FilterTextBox { get; set; }
        public bool InactiveColors { get; set; }
        public int RozmiarStrony { get; set; }
        public bool ToolTipNaCalejKolumnie { get; set; }
        public int VScrollBarValue { get; set; }

        public void BeginUpdate() => _list.BeginUpdate();
        public void EndUpdate() => _list.EndUpdate();

        private void Sort(int column)
        {
            _sortDescending = column == _sortColumn && !_sortDescending;
            _sortColumn = column;
            var type = Columns[column].SortDataType;
            _list.ListViewItemSorter = new ItemComparer(column, type, _sortDescending);
        }

        private class ItemComparer : IComparer
        {
            private readonly int _column;
            private readonly SortDataType _type;
            private readonly int _sign;

            public ItemComparer(int column, SortDataType type, bool descending)
            {
                _column = column;
                _type = type;
                _sign = descending ? -1 : 1;
            }

            public int Compare(object x, object y)
            {
                string a = ((ListViewItem)x).SubItems[_column].Text, b = ((ListViewItem)y).SubItems[_column].Text;
                if (_type == SortDataType.LICZBA && double.TryParse(a, out var da) && double.TryParse(b, out var db))
                    return _sign * da.CompareTo(db);
                if (_type == SortDataType.DATA && DateTime.TryParse(a, out var ta) && DateTime.TryParse(b, out var tb))
                    return _sign * ta.CompareTo(tb);
                return _sign * string.Compare(a, b, StringComparison.CurrentCulture);
            }
        }
    }

    public class ContainerListViewColumnCollection
    {
        private readonly ListView _list;

        internal ContainerListViewColumnCollection(ListView list) { _list = list; }

        public ContainerListViewColumn this[int index] => (ContainerListViewColumn)_list.Columns[index];

        public ContainerListViewColumn Add(string text, int width, ContentAlignment alignment)
        {
            var name = alignment.ToString();
            var column = new ContainerListViewColumn
            {
                Text = text,
                Width = width,
                TextAlign = name.EndsWith("Right") ? HorizontalAlignment.Right : name.EndsWith("Center") ? HorizontalAlignment.Center : HorizontalAlignment.Left
            };
            _list.Columns.Add(column);
            return column;
        }

        public void Clear() => _list.Columns.Clear();
    }

    public class ContainerListViewItemCollection
    {
        private readonly ListView _list;

        internal ContainerListViewItemCollection(ListView list) { _list = list; }

        /// <summary>Adds an item with one sub-item per column, so every column's text can be set.</summary>
        public ContainerListViewItem Add(string text)
        {
            var item = new ContainerListViewItem { Text = text };
            for (var i = 1; i < _list.Columns.Count; i++)
                item.SubItems.Add("");
            _list.Items.Add(item);
            return item;
        }

        public void Clear() => _list.Items.Clear();
    }

    public class ContainerListViewSelectedItemCollection : IEnumerable<ContainerListViewItem>
    {
        private readonly List<ContainerListViewItem> _items;

        internal ContainerListViewSelectedItemCollection(List<ContainerListViewItem> items) { _items = items; }

        public int Count => _items.Count;
        public IEnumerator<ContainerListViewItem> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
