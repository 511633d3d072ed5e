using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using GALBEVIA.Common.Controls.SortingAndFiltering;
using static System.ComponentModel.TypeDescriptor;
using static GALBEVIA.Common.Controls.SortingAndFiltering.SortType;
namespace GALBEVIA.Common.Controls
{
    /// <summary>
    /// Virtual, datagrid with filtering,sorting,search 
    /// contextmenu to hide/show columns in top-right,
    /// on header every column has dropdown menu to control filter and sort,
    /// on top panel to control filter ,
    /// custom panel to control search bahavior.
    /// 
    /// NOTE : DataGridView type DataGridViewAutoSizeColumnsMode.Fill.... and 
    ///        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill looks ugly
    /// </summary>
    [Description(@"MeldanoDataGrid z wbudowanym filtrem i przyciskiem opcji do ukrywania/pokazywania kolumn ")]
    public partial class MeldanoDataGridViewExtended : UserControl
    {
        /// <summary>
        /// These fields keep the requested state. The getters return the field, not the Visible or
        /// Enabled state of the inner control, so a hidden parent or the Load check can make the
        /// two differ.
        /// </summary>
        private bool _showFilter;
        private bool _showSearchToolStrip;
        private bool _enableFilteringAndSorting;
        private bool _enableSearch;

        #region constructors

        public MeldanoDataGridViewExtended()
        {
            InitializeComponent();
            // Turning AutoSize off is what lets the fixed Height below take effect, because an
            // auto-sized single-line TextBox keeps its height tied to its font.
            tbFilter.AutoSize = false;
            tbFilter.Height = 23;
            Dock = DockStyle.Fill;
            _showFilter = true;
            _enableSearch = true;
            _enableFilteringAndSorting = true;
            _showSearchToolStrip = true;
            // This runs after InitializeComponent, so this value replaces any delay the designer
            // code set on tbFilter. Both Delay and TextChangedCompleteDelay pass straight through
            // to tbFilter.
            Delay = 250;//250ms
        }
        private void MeldanoDataGridViewExtended_Load(object sender, EventArgs e)
        {
            // This runs on Load so that columns added by the designer or the host already exist.
            // With no columns the search toolbar is hidden, whatever ShowSearchToolStrip says,
            // because it has nothing to search. Otherwise it gets a snapshot list of the columns,
            // so columns added after Load are not in that list.
            if (DataGrid?.Columns?.Count == 0)
                SearchToolStrip.Visible = false;
            else
                SearchToolStrip.SetColumns(DataGrid.Columns.OfType<DataGridViewColumn>().ToList());
        }

        #endregion
        /// <summary>
        /// The override exists only to show AutoSize in the property grid, with the base behaviour
        /// left unchanged.
        /// </summary>
        [Browsable(true)]
        public override bool AutoSize { get => base.AutoSize; set => base.AutoSize = value; }
        /// <summary>
        /// The designer and layout will not shrink the control below 150 by 100 pixels unless a
        /// MinimumSize is set.
        /// </summary>
        protected override Size DefaultMinimumSize => new Size(150, 100);
        #region Properties

        /// <summary>
        /// Wbudowana datagrid
        /// </summary>
        [Category("Meldano")]
        [Description(@"MeldanoDataGridView Wbudowany w kontrolkę.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public MeldanoDataGridView DataGrid { get => MeldanoDataGridView; set => MeldanoDataGridView = value; }
        /// <summary>
        /// Pasek do sterowania zachowaniem wyszukiwania
        /// </summary>
        [Category("Meldano")]
        [Description(@"MeldanoDataGridViewSearchToolStrip wbudowany w kontrolkę.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public MeldanoDataGridViewSearchToolStrip SearchToolStrip { get => searchToolStrip; set => searchToolStrip = value; }
        /// <summary>
        /// DataGridViewColumnCollection wbudowanej datagrid-u
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("DataGrid Exposed")]
        public DataGridViewColumnCollection Columns { get => DataGrid.Columns; }

        /// <summary>
        /// String filtra wbudowanej w kontrolkę datagrid
        /// </summary>
        [Category("Meldano Filter")]
        [Description("Wartość filtra tekstowego")]
        public string FilterText { get => tbFilter.Text; }
        /// <summary>
        /// Opóźnienie w milisekundach po jakim będzie wywołwane zdarzenie zakończenia
        /// zmiany tekstu filtra (FilterTextChangedComplete) , używana do inicjalizacji wewnętrznego Timer-a
        /// </summary>
        [Category("Meldano Filter")]
        [Description("Opóźnienie w milisekundach po jakim będzie wywołwane zdarzenie zakończenia" +
            " zmiany tekstu filtra (FilterTextChangedComplete) , używana do inicjalizacji wewnętrznego Timer-a.")]
        [DefaultValue(typeof(int), "250")]
        public int Delay
        {
            get => tbFilter.Delay;
            set => tbFilter.Delay = value;
        }
        /// <summary>
        /// Opóźnienie w milisekundach po jakim będzie wywołwane zdarzenie zakończenia
        /// zmiany tekstu filtra (FilterTextChangedComplete) , używana do zmiany Interwału wewnętrznego Timer-a
        /// </summary>
        [Category("Meldano Filter")]
        [Description("Opóźnienie w milisekundach po jakim będzie wywołwane zdarzenie zakończenia" +
            " zmiany tekstu filtra (FilterTextChangedComplete) , używana do zmiany Interwału wewnętrznego Timer-a")]
        public TimeSpan TextChangedCompleteDelay
        {
            get => tbFilter.TextChangedCompleteDelay;
            set => tbFilter.TextChangedCompleteDelay = value;
        }
        /// <summary>
        /// Czy pokazać /ukryć Pasek Filtra i przycisk opcji
        /// </summary>
        [Category("Meldano Options")]
        [Description("Czy pokazać /ukryć Pasek Filtra i przycisk opcji, oraz przyciski filtrów na nagłówkach kolumn")]
        [DefaultValue(typeof(bool), "true")]
        public bool ShowFilter
        {
            get => _showFilter;
            set
            {
                _showFilter = value;
                // The panel holds the filter text box, its label and the column picker button, so
                // all of them are shown or hidden together.
                pnlFilterAndOptions.Visible = _showFilter;
            }
        }
        /// <summary>
        /// Czy włączyć wbudowane rozszerzenie funkcji wyszukiwania [Meldano] dla datagrid-a
        /// </summary>
        [Category("Meldano Options")]
        [Description("Czy wyszukiwanie ma być włączone")]
        [DefaultValue(typeof(bool), "true")]
        public bool EnableSearch
        {
            get => _enableSearch;
            set
            {
                _enableSearch = value;
                // This disables the whole toolbar, not only its search action. Visibility is
                // controlled separately by ShowSearchToolStrip.
                SearchToolStrip.Enabled = _enableSearch;
            }
        }
        /// <summary>
        /// Czy pokazać /ukryć wbudowane rozszerzenie dla wyszukiwania [Meldano] dla datagrid-a
        /// </summary>
        [Category("Meldano Options")]
        [Description("Czy pokazać /ukryć Pasek wyszukiwania z opcjami")]
        [DefaultValue(typeof(bool), "true")]
        public bool ShowSearchToolStrip
        {
            get => _showSearchToolStrip;
            set
            {
                _showSearchToolStrip = value;
                SearchToolStrip.Visible = _showSearchToolStrip;
            }
        }

        /// <summary>
        /// Czy filtrowanie jest włączone [Meldano] dla datagrid-a
        /// </summary>
        [Category("Meldano Options")]
        [Description("Czy włączyć filtrowanie")]
        [DefaultValue(typeof(bool), "true")]
        public bool EnableFilteringAndSorting
        {
            get => _enableFilteringAndSorting;
            set
            {
                _enableFilteringAndSorting = value;
                // Only columns that exist at the moment of setting are updated. Columns added
                // later keep their own setting, so set this after the columns are created. Every
                // header cell must be a MeldanoColumnHeaderCell; for any other header cell the
                // cast gives null and the assignment throws.
                if (!(DataGrid.Columns is null) && DataGrid.Columns.Count > 0)
                {
                    foreach (DataGridViewColumn col in DataGrid.Columns)
                    {
                        // The grid's filter and sort flag and the header cell's sort flag are kept
                        // in step, so that the header dropdown and the grid agree.
                        DataGrid.SetFilterAndSortEnabled(col, _enableFilteringAndSorting);
                       (col.HeaderCell as DataGridViewExtensions.ColumnHeader.MeldanoColumnHeaderCell).IsSortEnabled = _enableFilteringAndSorting;
                    }
                }
            }
        }

        /// <summary>
        /// Czy użytkownik może ręcznie zmieniać kolejność kolumn
        /// </summary>
        public bool AllowUserToOrderColumns
        {
            get => DataGrid.AllowUserToOrderColumns;
            set => DataGrid.AllowUserToOrderColumns = value;
        }
        /// <summary>
        /// Czy kontrolka ma sama generować kolumny na podstawie przypisanego DataSource
        /// </summary>
        [Category("DataGrid Exposed")]
        [Description("Autogenerowanie kolumn (false)")]
        [DefaultValue(false)]
        public bool AutoGenerateColumns { get => DataGrid.AutoGenerateColumns; set => DataGrid.AutoGenerateColumns = value; }
        /// <summary>
        /// Czy DataGridView działa w trybie "Virtual Mode", ja ze zdarzeniami
        /// </summary>
        [Category("DataGrid Exposed")]
        [Description("Tryb Virtualny (false)")]
        [DefaultValue(false)]
        public bool VirtualMode { get => DataGrid.VirtualMode; set => DataGrid.VirtualMode = value; }
        #endregion
        #region ToolStrip Search Properties
        [Category("Meldano Search Toolbar - Text Options")]
        public void SetTextOptionsButtonsVisble(bool visible)
        {
            SearchToolStrip.FromBeginVisible = visible;
            SearchToolStrip.CaseSensitiveVisible = visible;
            SearchToolStrip.WholeWordVisible = visible;
        }
        [Category("Meldano Search Toolbar - Text Options")]
        public void SetTextOptionsButtonEnabled(bool enable)
        {
            SearchToolStrip.FromBeginEnable = enable;
            SearchToolStrip.CaseSensitiveEnable = enable;
            SearchToolStrip.WholeWordEnable = enable;
        }
        [Category("Meldano Search Toolbar - Text Options")]
        public bool FromBeginEnable { get => SearchToolStrip.FromBeginEnable; set => SearchToolStrip.FromBeginEnable = value; }
        [Category("Meldano Search Toolbar - Text Options")]
        public bool CaseSensitiveEnable { get => SearchToolStrip.CaseSensitiveEnable; set => SearchToolStrip.CaseSensitiveEnable = value; }
        [Category("Meldano Search Toolbar - Text Options")]
        public bool WholeWordEnable { get => SearchToolStrip.WholeWordEnable; set => SearchToolStrip.WholeWordEnable = value; }
        [Category("Meldano Search Toolbar - Text Options")]
        public bool FromBeginVisible { get => SearchToolStrip.FromBeginVisible; set => SearchToolStrip.FromBeginVisible = value; }
        [Category("Meldano Search Toolbar - Text Options")]
        public bool CaseSensitiveVisible { get => SearchToolStrip.CaseSensitiveVisible; set => SearchToolStrip.CaseSensitiveVisible = value; }
        [Category("Meldano Search Toolbar - Text Options")]
        public bool WholeWordVisible { get => SearchToolStrip.WholeWordVisible; set => SearchToolStrip.WholeWordVisible = value; }
        #endregion

        #region Events and delegates

        #region events
        /// <summary>
        /// Zdarzenie filtra używane z opóźnieniem Delay/TextChangedCompleteDelay (domyślnie jest to 250ms)
        /// </summary>
        [Category("Meldano Filter")]
        [Description("Zdarzenie wywoływane z opóżnieniem - po zakończeniu wpisywania tekstu w filtrze")]
        public event EventHandler<EventArgs> FilterTextChangedComplete;
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        [Category("Meldano DataGrid")]
        [Description("Patrz DataGridView.CellValueNeeded, to zdarzenie dodaje kilka informacje " +
            "o przypiętym polu danych(DataPropertyName) oraz nazwie kolumny(nazwie kodowej kolumny)")]
        public event EventHandler<MeldanoDataGridViewCellValueEventArgs> MeldanoCellValueNeed;
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        [Category("Meldano DataGrid")]
        [Description("Patrz DataGridView.CellContextMenuStripNeeded")]
        public event EventHandler<DataGridViewCellContextMenuStripNeededEventArgs> MeldanoCellContextMenuStripNeeded;
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        [Category("Meldano DataGrid")]
        [Description("Patrz DataGridView.RowContextMenuStripNeeded")]
        public event EventHandler<DataGridViewRowContextMenuStripNeededEventArgs> MeldanoRowContextMenuStripNeeded;
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        [Category("Meldano DataGrid")]
        [Description("Patrz DataGridView.CellMouseDoubleClick")]
        public event EventHandler<DataGridViewCellMouseEventArgs> MeldanoCellMouseDoubleClick;
        /// <summary>
        /// Zdarzenie wywoływane wtedy gdy działa wbudowane filtrowanie (w pasku oraz z niejawnej odpowiedzi datagrid)
        /// </summary>
        [Category("Meldano Filter")]
        [Description("Zdarzenie opisujące zmiany w Filtrowaniu")]
        public event EventHandler<FilterEventArgs> FilterStringChanged;
        /// <summary>
        /// Zdarzenie wywoływane wtedy gdy działa wbudowane sortowanie (z niejawnej odpowiedzi datagrid)
        /// </summary>
        [Category("Meldano Filter")]
        [Description("Zdarzenie opisujące zmiany w sortowaniu")]
        public event EventHandler<SortEventArgs> SortingChanged;
        /// <summary>
        /// Zdarzenie wywoływane wtedy gdy działa wbudowane wyszukiwanie (z paska wyszukiwania)
        /// </summary>
        [Category("Meldano Filter")]
        [Description("Zdarzenie do obsługi wyszukiwania")]
        public event MeldanoDataGridViewSearchToolBarSearchEventHandler Search;

        #endregion

        #region methods
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        private void MeldanoDataGridView_FilterStringChanged(object sender, FilterEventArgs e)
        {
            // The sender passed on is the inner grid, not this control. Host handlers must not
            // expect this control as the sender.
            OnFilterStringChanged(sender, e);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        public virtual void OnFilterStringChanged(object sender, FilterEventArgs e)
        {
            FilterStringChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        public virtual void OnSortingChanged(object sender, SortEventArgs e)
        {
            SortingChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        private void MeldanoDataGridView_SortingChanged(object sender, SortEventArgs e)
        {
            OnSortingChanged(sender, e);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        public virtual void OnFilterTextChangedComplete(EventArgs e)
        {
            // Unlike the grid events, this event is raised with this control as the sender.
            FilterTextChangedComplete?.Invoke(this, e);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę 
        /// </summary>
        private void tbFilter_TextChangedComplete(object sender, EventArgs e)
        {
            // This is raised only after the filter text has stopped changing for the delay set on
            // tbFilter, not on every key press.
            OnFilterTextChangedComplete(EventArgs.Empty);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        public virtual void OnMeldanoCellValueNeeded(object sender, MeldanoDataGridViewCellValueEventArgs e)
        {
            // The sender is passed through unchanged, so hosts receive the inner grid. Only one
            // host handler should supply a value, because a later handler overwrites the value set
            // by an earlier one.
            MeldanoCellValueNeed?.Invoke(sender, e);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        private void MeldanoDataGridView_MeldanoCellValueNeeded(object sender, MeldanoDataGridViewCellValueEventArgs e)
        {
            OnMeldanoCellValueNeeded(sender, e);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        public virtual void OnMeldanoCellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            MeldanoCellContextMenuStripNeeded?.Invoke(sender, e);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        private void MeldanoDataGridView_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            OnMeldanoCellContextMenuStripNeeded(sender, e);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        public virtual void OnMeldanoRowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            MeldanoRowContextMenuStripNeeded?.Invoke(sender, e);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        private void MeldanoDataGridView_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            OnMeldanoRowContextMenuStripNeeded(sender, e);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        public virtual void OnMeldanoCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            MeldanoCellMouseDoubleClick?.Invoke(sender, e);
        }
        /// <summary>
        /// Wewnętrzne zdarzenie wywoływane przez wbudowaną w kontrolkę datagrid
        /// </summary>
        private void MeldanoDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            OnMeldanoCellMouseDoubleClick(sender, e);
        }
        #endregion

        #endregion
        #region Events handling
        /// <summary>
        /// The picker opens next to the options button. The button's Location is taken to screen
        /// coordinates through the panel that holds it, and its width is added so that X is at the
        /// button's right edge.
        /// </summary>
        private void btnShowHideGridColumns_Click(object sender, EventArgs e)
        {
            //Position from where show 
            Point point = btnShowHideGridColumns.Parent.PointToScreen(btnShowHideGridColumns.Location);
            point.X = point.X + btnShowHideGridColumns.Width;
            // The grid's own column collection is passed, so changes made in the picker act on the
            // live grid columns.
            ColumnPicker columnPicker = new ColumnPicker(Columns, point);
            // The control repaints only when the picker returns OK. On Cancel nothing is
            // repainted.
            if (DialogResult.OK == columnPicker.ShowDialog())
                Refresh();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // by hand.
            columnPicker.Dispose();
        }
        private void SearchToolStrip_Search(object sender, MeldanoDataGridViewSearchToolBarSearchEventArgs e)
        {
            // Search arguments come straight from the toolbar, and the toolbar is the sender. This
            // control does no search of its own, so a host with no handler gets no result.
            Search?.Invoke(sender, e);
        }
        #endregion

    }
    /// <summary>
    /// This holds one sort entry: the object to sort by, a display name and the sort direction. The
    /// constructor stores the values exactly as given.
    /// </summary>
    public class SortingElement
    {
        public object SortObject { get; set; }
        public string Name { get; set; }
        public SortType SortType { get; set; }
        public SortingElement(object sortObject, String name, SortType sortType)
        {
            SortObject = sortObject;
            Name = name;
            SortType = sortType;
        }
    }
}
