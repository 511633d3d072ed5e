/*
 * Defines the search tool strip and the arguments of its Search event. The strip only collects
 * input: a column choice, the text and three option buttons. The button or Enter raises Search,
 * and the handler does the actual searching. Combo index 0 means all columns, and index n maps to
 * the (n-1)th column passed to SetColumns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GALBEVIA.Common.Controls.Properties;

namespace GALBEVIA.Common.Controls
{
    /// <summary>
    /// The handler receives the strip as sender and every search setting in the arguments.
    /// </summary>
    public delegate void MeldanoDataGridViewSearchToolBarSearchEventHandler(object sender, MeldanoDataGridViewSearchToolBarSearchEventArgs e);

    /// <summary>
    /// Czego szukać: tekst, kolumna (null - wszystkie) i opcje porównania.
    /// </summary>
    public class MeldanoDataGridViewSearchToolBarSearchEventArgs : EventArgs
    {
        /// <summary>
        /// When raised by the strip this is never null or empty, because OnSearch returns first.
        /// </summary>
        public string ValueToSearch { get; }
        public DataGridViewColumn ColumnToSearch { get; }
        /// <summary>
        /// These three flags are true only for an option that is checked, enabled and available, as
        /// worked out by Active.
        /// </summary>
        public bool CaseSensitive { get; }
        public bool WholeWord { get; }
        public bool FromBegin { get; }

        public MeldanoDataGridViewSearchToolBarSearchEventArgs(string valueToSearch, DataGridViewColumn columnToSearch, bool caseSensitive, bool wholeWord, bool fromBegin)
        {
            ValueToSearch = valueToSearch;
            ColumnToSearch = columnToSearch;
            CaseSensitive = caseSensitive;
            WholeWord = wholeWord;
            FromBegin = fromBegin;
        }
    }

    /// <summary>
    /// Pasek wyszukiwania: kolumna, tekst, przełączniki "wielkość liter", "całe słowo", "od początku";
    /// przycisk lub Enter zgłasza Search, samo wyszukiwanie należy do obsługującego zdarzenie.
    /// </summary>
    public class MeldanoDataGridViewSearchToolStrip : ToolStrip
    {
        /// <summary>
        /// Always the first combo item; selecting it sends a null column.
        /// </summary>
        private const string STR_ALL_COLUMNS = "(Wszystkie kolumny)";
        private readonly ToolStripComboBox _cbColumns = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, ToolTipText = "Kolumna" };
        private readonly ToolStripTextBox _tbSearch = new ToolStripTextBox { ToolTipText = "Szukany tekst" };
        private readonly ToolStripButton _btnSearch = new ToolStripButton("Szukaj", Resources.SearchToolBar_ButtonSearch);
        private readonly ToolStripButton _btnCaseSensitive = new ToolStripButton("Aa", Resources.SearchToolBar_ButtonCaseSensitive) { CheckOnClick = true, ToolTipText = "Uwzględnij wielkość liter" };
        private readonly ToolStripButton _btnWholeWord = new ToolStripButton("Całe słowo", Resources.SearchToolBar_ButtonWholeWord) { CheckOnClick = true };
        private readonly ToolStripButton _btnFromBegin = new ToolStripButton("Od początku", Resources.SearchToolBar_ButtonFromBegin) { CheckOnClick = true };
        private readonly ToolStripButton _btnClose = new ToolStripButton(Resources.SearchToolBar_ButtonClose) { Alignment = ToolStripItemAlignment.Right, ToolTipText = "Zamknij" };
        /// <summary>
        /// Parallel to the combo items, shifted by one because of the all-columns item.
        /// </summary>
        private List<DataGridViewColumn> _columns = new List<DataGridViewColumn>();

        public event MeldanoDataGridViewSearchToolBarSearchEventHandler Search;

        public MeldanoDataGridViewSearchToolStrip()
        {
            Items.AddRange(new ToolStripItem[] { new ToolStripLabel("Szukaj:"), _cbColumns, _tbSearch, _btnSearch, new ToolStripSeparator(), _btnCaseSensitive, _btnWholeWord, _btnFromBegin, _btnClose });
            // Called with an empty list so the combo already holds the all-columns item and has
            // index 0 selected before any columns are set; Reset relies on that item being there.
            SetColumns(_columns);
            _btnSearch.Click += (s, e) => OnSearch();
            // Enter in the text box raises the same search as the button.
            _tbSearch.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) OnSearch(); };
            // Closing only hides the strip; the text and options stay for the next time it is
            // shown.
            _btnClose.Click += (s, e) => Visible = false;
        }

        /// <summary>
        /// Available reflects the item's own setting, while ToolStripItem.Visible also reads false
        /// whenever the strip itself is hidden, so the getters use Available.
        /// </summary>
        public bool CaseSensitiveEnable { get => _btnCaseSensitive.Enabled; set => _btnCaseSensitive.Enabled = value; }
        public bool CaseSensitiveVisible { get => _btnCaseSensitive.Available; set => _btnCaseSensitive.Available = value; }
        public bool FromBeginEnable { get => _btnFromBegin.Enabled; set => _btnFromBegin.Enabled = value; }
        public bool FromBeginVisible { get => _btnFromBegin.Available; set => _btnFromBegin.Available = value; }
        public bool WholeWordEnable { get => _btnWholeWord.Enabled; set => _btnWholeWord.Enabled = value; }
        public bool WholeWordVisible { get => _btnWholeWord.Available; set => _btnWholeWord.Available = value; }

        /// <summary>
        /// Ustawione na true czyści szukany tekst, wybiera wszystkie kolumny i wyłącza opcje.
        /// </summary>
        [DefaultValue(false)]
        public bool Reset
        {
            // Always reads false, so setting true acts as a one-shot action that can be repeated.
            get => false;
            set
            {
                // Setting false does nothing.
                if (!value)
                    return;
                _tbSearch.Text = string.Empty;
                _cbColumns.SelectedIndex = 0;
                _btnCaseSensitive.Checked = _btnWholeWord.Checked = _btnFromBegin.Checked = false;
            }
        }

        /// <summary>
        /// Kolumny do wyboru: pierwsza pozycja to wszystkie kolumny, dalej kolumny w podanej kolejności.
        /// </summary>
        public void SetColumns(List<DataGridViewColumn> columns)
        {
            // The list is kept by reference. After the list changes, SetColumns must be called
            // again, or combo indexes will point at the wrong columns.
            _columns = columns;
            _cbColumns.Items.Clear();
            _cbColumns.Items.Add(STR_ALL_COLUMNS);
            foreach (var column in columns)
                _cbColumns.Items.Add(column.HeaderText);
            // Each call drops the earlier column choice and selects all columns.
            _cbColumns.SelectedIndex = 0;
        }

        private void OnSearch()
        {
            // Empty text raises nothing, so handlers never get an empty search.
            if (string.IsNullOrEmpty(_tbSearch.Text))
                return;
            // Example: with columns A and B the combo holds all, A, B. Index 2 gives _columns[1],
            // which is B. Index 0, or -1 when nothing is selected, gives null.
            var column = _cbColumns.SelectedIndex > 0 ? _columns[_cbColumns.SelectedIndex - 1] : null;
            // An option that is hidden or disabled does not take part in the search.
            Search?.Invoke(this, new MeldanoDataGridViewSearchToolBarSearchEventArgs(_tbSearch.Text, column,
                Active(_btnCaseSensitive), Active(_btnWholeWord), Active(_btnFromBegin)));
        }

        /// <summary>
        /// A button keeps its Checked state when disabled or hidden, so Checked alone could pass an
        /// option the user can no longer see or change.
        /// </summary>
        private static bool Active(ToolStripButton option) => option.Checked && option.Enabled && option.Available;
    }
}
