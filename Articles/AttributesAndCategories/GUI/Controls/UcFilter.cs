/*
 * Holds the values of a filter panel for articles (prefix, index, name, category and attribute)
 * and hands them to subscribers as a FilterEventArgs snapshot. Text box and combo box change
 * handlers copy each selection into private fields and keep the Filter button enabled only while
 * some value is set. The combo lists are filled by tasks queued on the scheduler captured in the
 * constructor, so they run on the control's thread. SetFilterControls pushes a saved filter back
 * into the controls, while SetFilterAndNotify changes only the fields and raises Filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SelroTro.Zwrotnica;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args;
using FilterView = GALBEVIA.Articles.AttributesAndCategories.API.Filters.Filter;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Helpers;
using System.Threading.Tasks;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Controls
{
    public partial class UcFilter : UserControl
    {
        /// <summary>
        /// Placeholder inserted at index 0 of the prefix list; the prefix handler maps it back to
        /// null.
        /// </summary>
        public const string STR_DEFAULT_CHOOSE_PRX = "--Prefiks--";
        /// <summary>
        /// The category and attribute placeholders sit under key 0, so a real id of 0 would make
        /// Dictionary.Add throw on the duplicate key.
        /// </summary>
        private const string STR_DEFAULT_CHOOSE_CAT = "--Kategoria--";
        private const string STR_DEFAULT_CHOOSE_ATT = "--Atrybut--";

        #region Prywatne Zmienne Sluzace Do Przechowywania Wartosci Wybranych W Kontrolkach

        /// <summary>
        /// Posts to the synchronization context current when the constructor ran, so every task
        /// queued on it may touch the controls.
        /// </summary>
        private TaskScheduler _controlScheduler;

        /// <summary>
        /// Null or blank means the criterion is not set, which is what IsAnyFilterSet checks.
        /// </summary>
        private string _prefix;
        private string _index;
        private string _articleName;

        /// <summary>
        /// Null while the placeholder (key 0) is selected; ReloadAttributesComboBox passes it to
        /// GetAttributes.
        /// </summary>
        private int? _categoryId = null;

        private int? _attributeId = null;

        #endregion


        public string Prefix { get { return _prefix; } }
        public string Index { get { return _index; } }
        public string ArticleName { get { return _articleName; } }

        public int? CategoryId { get { return _categoryId; } }

        /// <summary>
        /// Changes only the field: no combo selection changes and nothing is raised, but the next
        /// attribute reload uses this id.
        /// </summary>
        public void SetCategoryId(int? categoryId)
        {
            _categoryId = categoryId;
        }

        public int? AttributeId { get { return _attributeId; } }

        #region Events

        public delegate void FilterEventHandler(object sender, FilterEventArgs e);

        /// <summary>
        /// Zdarzenie wywołane gdy poinformowano ze rozpoczęto wydarzenie filtrowania, zdarzenie to jest wywyoływane po naciśnięciu
        /// kontrolki - Filtruj
        /// </summary>
        [
            Category("Meldano"),
            Description("Zdarzenie wywołane gdy zakończono przygotowywanie filtra"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)
        ]
        public event EventHandler<FilterEventArgs> Filter;

        protected virtual void OnFilter(FilterEventArgs e)
        {
            // Copying the delegate first keeps a handler that unsubscribes between the null check
            // and the call from causing a null invocation.
            EventHandler<FilterEventArgs> handler = Filter;
            if (handler != null) handler(this, e);
        }

        private void NotifyFilter()
        {
            // Each call builds a new args object from the current fields, so subscribers get the
            // values as they stood at the moment of raising.
            var args = new FilterEventArgs(_prefix, _index, _articleName, _categoryId, _attributeId);

            OnFilter(args);
        }

        /// <summary>
        /// Overwrites prefix, category and attribute but keeps the current index and article name,
        /// leaves the controls untouched and raises Filter; a null filter does nothing.
        /// </summary>
        public void SetFilterAndNotify(FilterView viewFilter)
        {
            if (viewFilter == null) return;

            _prefix = viewFilter.Prefix;
            _categoryId = viewFilter.CategoryId;
            _attributeId = viewFilter.AttributeId;

            NotifyFilter();
        }

        /// <summary>
        /// Setting Text and the selections fires the change handlers, which update the fields, so
        /// no field is assigned here directly; with notify false the controls change without
        /// raising Filter.
        /// </summary>
        public void SetFilterControls(FilterView viewFilter, bool notify = true)
        {
            if (viewFilter == null) return;

            tbArticleIndeks.Text = viewFilter.Index;
            tbArticleName.Text = viewFilter.ArticleName;

            // The combo boxes must already be bound, because SelectedIndex = 0 throws on an empty
            // list. The category is set first, and its change handler queues the reload of its
            // attributes, which selects the attribute placeholder again; so the attribute is set,
            // and the filter raised, on the same scheduler once that list is filled.
            SetPrefix(viewFilter);

            SetCategoryId(viewFilter);

            Task.Factory.StartNew(() =>
            {
                SetAttributeId(viewFilter);

                if (notify)
                {
                    NotifyFilter();
                }
            }, CancellationToken.None, TaskCreationOptions.PreferFairness, _controlScheduler);
        }

        private void SetAttributeId(FilterView viewFilter)
        {
            // Null, 0 or negative ids, e.g. -3, select the placeholder; otherwise SelectedValue is
            // matched against the bound Key through ValueMember.
            if (!viewFilter.AttributeId.HasValue || viewFilter.AttributeId.Value <= 0)
            {
                cmbAttributeName.SelectedIndex = 0;
                return;
            }

            cmbAttributeName.SelectedValue = viewFilter.AttributeId.Value;
        }

        private void SetCategoryId(FilterView viewFilter)
        {
            if (!viewFilter.CategoryId.HasValue || viewFilter.CategoryId.Value <= 0)
            {
                cmbCategoryName.SelectedIndex = 0;
                return;
            }

            cmbCategoryName.SelectedValue = viewFilter.CategoryId.Value;
        }

        private void SetPrefix(FilterView viewFilter)
        {
            // A blank prefix selects the placeholder; a prefix not present in the list returns and
            // keeps the current selection.
            if (String.IsNullOrWhiteSpace(viewFilter.Prefix))
            {
                cmbPrefix.SelectedIndex = 0;
                return;
            }

            if (!cmbPrefix.Items.Contains(viewFilter.Prefix)) return;
            cmbPrefix.SelectedItem = viewFilter.Prefix;
        }

        public delegate void ClearFilterEventHandler(object sender, FilterEventArgs e);

        /// <summary>
        /// Zdarzenie wywołane gdy poinformowano ze rozpoczęto wydarzenie czyszczenia filtrow
        /// </summary>
        public event EventHandler<FilterEventArgs> ClearFilter;

        protected virtual void OnCleanFilter(FilterEventArgs e)
        {
            EventHandler<FilterEventArgs> handler = ClearFilter;
            if (handler != null) handler(this, e);
        }

        private void NotifyCleanFilter()
        {
            var args = new FilterEventArgs(_prefix, _index, _articleName, _categoryId, _attributeId);

            OnCleanFilter(args);
        }

        #endregion
        /// <summary>
        /// InitializeComponent runs first, and the scheduler is taken from the thread creating the
        /// control, so later tasks come back to that thread.
        /// </summary>
        public UcFilter()
        {
            InitializeComponent();
            _controlScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        }

        private void btnCleanFilter_Click(object sender, EventArgs e)
        {
            // With no ClearFilter subscriber the control resets itself; with subscribers it raises
            // ClearFilter carrying the values from before clearing and leaves the reset to them.
            if (ClearFilter == null)
            {
                _prefix = null;
                _index = null;
                _articleName = null;
                _categoryId = null;
                _attributeId = null;

                // Clearing the text fires the TextChanged handlers, so _index goes back to null
                // and _articleName becomes an empty string.
                tbArticleName.Text = String.Empty;
                tbArticleIndeks.Text = String.Empty;
            }
            else
            {
                NotifyCleanFilter();
            }

            // Refilling the lists selects every placeholder again, which clears the combo-based
            // criteria in both branches.
            ReloadControlsData();
        }

        private void UcFilter_Load(object sender, EventArgs e)
        {
            // In the designer no data is loaded and no selection handlers are attached.
            if (DesignMode) return;
            ReloadControlsData();

            cmbAttributeName.SelectedIndexChanged += cmbAttributeName_SelectedIndexChanged;
            cmbPrefix.SelectedIndexChanged += cmbPrefix_SelectedIndexChanged;
            cmbCategoryName.SelectedIndexChanged += cmbCategoryName_SelectedIndexChanged;
        }

        private void ReloadControlsData()
        {
            // Each fetch and the fill that reads its Result are queued one after another on the
            // control scheduler, so both run on the control's thread.
            Task<List<string>> getPrefixesTask = Task.Factory.StartNew(() => UIHelpers.ListOfPrefixes().ToList(),
                                                                       CancellationToken.None,
                                                                       TaskCreationOptions.PreferFairness,
                                                                       _controlScheduler);


            Task.Factory.StartNew(() => PreparePrefixComboBox(getPrefixesTask.Result),
                                  CancellationToken.None,
                                  TaskCreationOptions.PreferFairness,
                                  _controlScheduler);

            Task<Dictionary<int, string>> getCatTask = Task.Factory.StartNew(() => UIHelpers.GetCategories(),
                                                                             CancellationToken.None,
                                                                             TaskCreationOptions.PreferFairness,
                                                                             _controlScheduler);

            Task.Factory.StartNew(() => PrepareCategoryNameComboBox(getCatTask.Result),
                                  CancellationToken.None,
                                  TaskCreationOptions.PreferFairness,
                                  _controlScheduler);

            // Uses the current CategoryId, so after a reset the attributes for the still-stored
            // category are requested.
            ReloadAttributesComboBox();
        }

        private void ReloadAttributesComboBox()
        {
            Task<Dictionary<int, string>> getAttTask = Task.Factory.StartNew(() => UIHelpers.GetAttributes(CategoryId),
                                                                             CancellationToken.None,
                                                                             TaskCreationOptions.PreferFairness,
                                                                             _controlScheduler);

            Task.Factory.StartNew(() => PrepareAttributeNameComboBox(getAttTask.Result),
                                  CancellationToken.None,
                                  TaskCreationOptions.PreferFairness,
                                  _controlScheduler);
        }

        private void PreparePrefixComboBox(List<string> prefixes)
        {
            // The list from UIHelpers gets the placeholder at index 0, so SelectedIndex = 0 below
            // always means "no prefix".
            prefixes.Insert(0, STR_DEFAULT_CHOOSE_PRX);

            cmbPrefix.DataSource = prefixes;
            cmbPrefix.SelectedIndex = 0;
        }

        private void PrepareCategoryNameComboBox(Dictionary<int, string> categories)
        {
            var categoriesForComboBox = new Dictionary<int, string>();

            // The placeholder is added first so it occupies index 0 of the bound list, ahead of
            // the entries from GetCategories.
            categoriesForComboBox.Add(0, STR_DEFAULT_CHOOSE_CAT);

            foreach (var cat in categories)
            {
                categoriesForComboBox.Add(cat.Key, cat.Value);
            }

            // A Dictionary cannot be bound directly, so it is wrapped in a BindingSource; each
            // item is a KeyValuePair read through the Key and Value members set in the designer.
            cmbCategoryName.DataSource = new BindingSource(categoriesForComboBox, null);
            cmbCategoryName.SelectedIndex = 0;
        }

        private void PrepareAttributeNameComboBox(Dictionary<int, string> attributes)
        {
            var attributesForComboBox = new Dictionary<int, string>();

            attributesForComboBox.Add(0, STR_DEFAULT_CHOOSE_ATT);

            foreach (var att in attributes)
            {
                attributesForComboBox.Add(att.Key, att.Value);
            }

            cmbAttributeName.DataSource = new BindingSource(attributesForComboBox, null);
            cmbAttributeName.SelectedIndex = 0;
        }

        private void cmbPrefix_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null or non-string item also leaves the prefix unset.
            string selected = cmbPrefix.SelectedItem as String;

            _prefix = selected == STR_DEFAULT_CHOOSE_PRX ? null : selected;
            btnFilter.Enabled = IsAnyFilterSet();
        }

        private void cmbCategoryName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Unboxing fails when nothing is selected; any exception here is passed to
                // ZapiszBlad and rethrown.
                var selected = (KeyValuePair<int, string>)cmbCategoryName.SelectedItem;

                if (selected.Key == 0)
                {
                    _categoryId = null;
                }
                else
                {
                    _categoryId = selected.Key;
                }

                // Reloads the attributes for the new category; the refill selects the attribute
                // placeholder.
                ReloadAttributesComboBox();
                btnFilter.Enabled = IsAnyFilterSet();
            }
            catch (Exception ex)
            {
                new ZWInne().ZapiszBlad("cmbCategoryName_SelectedIndexChanged", "Wybranie kategorii", ex);
                throw;
            }
        }

        private void cmbAttributeName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The same KeyValuePair cast as for categories, with key 0 meaning the placeholder
                // and mapping to null.
                var selected = (KeyValuePair<int, string>)cmbAttributeName.SelectedItem;

                if (selected.Key == 0)
                {
                    _attributeId = null;
                }
                else
                {
                    _attributeId = selected.Key;
                }

                btnFilter.Enabled = IsAnyFilterSet();
            }
            catch (Exception ex)
            {
                new ZWInne().ZapiszBlad("cmbAttributeName_SelectedIndexChanged", "Wybranie atrybutu", ex);
                throw;
            }
        }

        private void tbArticleName_TextChanged(object sender, EventArgs e)
        {
            var tbArticleName = sender as TextBox;

            if (tbArticleName == null) return;

            // The text is stored as typed, so "  " is kept here, yet IsAnyFilterSet still treats
            // it as not set.
            _articleName = tbArticleName.Text;

            btnFilter.Enabled = true;
        }

        private void tbArticleIndeks_TextChanged(object sender, EventArgs e)
        {
            var tbArticleIndex = sender as TextBox;

            if (tbArticleIndex == null) return;

            // Whitespace-only input such as "   " is stored as null.
            if (String.IsNullOrWhiteSpace(tbArticleIndex.Text))
            {
                _index = null;
            }
            else
            {
                _index = tbArticleIndex.Text;
            }

            btnFilter.Enabled = IsAnyFilterSet();
        }

        /// <summary>
        /// Reflects the button state kept up to date by the change handlers, not a fresh
        /// IsAnyFilterSet check.
        /// </summary>
        public bool CanFilter { get { return btnFilter.Enabled; } }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            if (!IsAnyFilterSet())
            {
                MessageBox.Show("Brak ustawionych filtrów wyszukiwania");
            }

            NotifyFilter();
        }

        private bool IsAnyFilterSet()
        {
            // Any one criterion enables filtering, e.g. only an attribute id of 5 with every text
            // empty returns true.
            return !String.IsNullOrWhiteSpace(_prefix)
                   || !String.IsNullOrWhiteSpace(_index)
                   || !String.IsNullOrWhiteSpace(_articleName)
                   || _categoryId.HasValue
                   || _attributeId.HasValue;
        }
    }
}
