/*
 * Connects a category/attribute tree to three article grids, one per tab (linked, not linked,
 * all), each with its own filter control. Selection changes arrive through static notifiers; the
 * form builds a linked-articles filter from them and hands it to the linked filter control's
 * SetFilterAndNotify. Each filter control's Filter event becomes a FilterView for its grid, with
 * the linked flag fixed per tab: true, false or null. Clear events rebuild empty filters.
 * Switching tabs reloads the chosen grid, but the not-linked and all-articles grids are emptied
 * instead when their filter cannot filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Helpers;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers;
using FilterView = GALBEVIA.Articles.AttributesAndCategories.API.Filters.Filter;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Controls;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Forms
{
    public partial class FrmAttributesAndCategories : Form
    {
        private const string STR_DEFAULT_CHOOSE = "--Wybierz--";
        /// <summary>
        /// Base caption for the linked tab; the selected category or attribute label is appended in
        /// parentheses, e.g. "Artykuły Przypisane ( X )".
        /// </summary>
        private const string STR_DEFAULT_LINKED_TAB_NAME = "Artykuły Przypisane";

        public FrmAttributesAndCategories()
        {
            this.InitializeComponent();
            // Both notifiers are static events; OnFormClosed detaches these handlers.
            AttributeSelectionChangedNotifier.Attribute_SelectionChanged += AttributeSelectionChangedNotifier_Attribute_SelectionChanged;
            CategorySelectionChangedNotifier.Category_SelectionChanged += this.CategorySelectionChangedNotifier_Category_SelectionChanged;
            // Each filter control's ClearFilter goes to its own handler, which resets that tab's
            // filter with the tab's linked flag.
            ucFilterLinkedArticles.ClearFilter += UcFilterLinkedArticles_ClearFilter;
            ucFilterArticlesNotLinked.ClearFilter += UcFilterArticlesNotLinked_ClearFilter;
            ucFilterAllArticles.ClearFilter += UcFilterAllArticles_ClearFilter;
        }
       
        /// <summary>
        /// Removes the static handlers. Otherwise the static events would keep a reference to the
        /// closed form and keep calling it on every selection change.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            AttributeSelectionChangedNotifier.Attribute_SelectionChanged -= AttributeSelectionChangedNotifier_Attribute_SelectionChanged;
            CategorySelectionChangedNotifier.Category_SelectionChanged -= this.CategorySelectionChangedNotifier_Category_SelectionChanged;
            base.OnFormClosed(e);
        }

        #region Filter events

        /// <summary>
        /// Puts a filter with every criterion null into both the filter control and the grid,
        /// passing false where the Filter handlers pass true. It then empties the grid instead of
        /// reloading it.
        /// </summary>
        private void UcFilterAllArticles_ClearFilter(object sender, FilterEventArgs e)
        {
            UcFilter filter = sender as UcFilter;
            if (filter == null)
            {
                return;
            }

            FilterView newFilter = new FilterView(null, null, null, null, null, null);
            filter.SetFilterControls(newFilter, false);
            this.ucAllArticlesGrid.SetFilter(newFilter, false);
            this.ucAllArticlesGrid.CleanGrid();
        }

        /// <summary>
        /// Keeps e.CategoryId and e.AttributeId, so only the text criteria are cleared and the tree
        /// selection still applies. Unlike the other two clear handlers, this one does not touch
        /// the grid.
        /// </summary>
        private void UcFilterLinkedArticles_ClearFilter(object sender, FilterEventArgs e)
        {
            UcFilter filter = sender as UcFilter;
            if (filter == null)
            {
                return;
            }

            FilterView newFilter = new FilterView(null, null, null, e.CategoryId, e.AttributeId, true);
            filter.SetFilterControls(newFilter, true);
        }

        /// <summary>
        /// Same order as the all-articles reset (filter control, then grid, then CleanGrid), but
        /// with the linked flag false.
        /// </summary>
        private void UcFilterArticlesNotLinked_ClearFilter(object sender, FilterEventArgs e)
        {
            UcFilter filter = sender as UcFilter;
            if (filter == null)
            {
                return;
            }

            FilterView newFilter = new FilterView(null, null, null, null, null, false);
            filter.SetFilterControls(newFilter, false);
            this.ucArticlesNotLinkedGrid.SetFilter(newFilter, false);
            this.ucArticlesNotLinkedGrid.CleanGrid();
        }
        
        #endregion
       
        #region Control's Event handler

        private void FrmAttributesAndCategories_Load(object sender, EventArgs e)
        {
            // Stops grid modes and combo handlers from being set up inside the designer.
            if (this.DesignMode)
            {
                return;
            }

            this.PrepareGrids();            
            this.SetupFilters();
        }

        private void PrepareGrids()
        {
            // Combines both link flags, so one grid serves either a selected category or a
            // selected attribute.
            ucLinkedWithAttributeGrid.ArticleMode = ArticleMode.LinkedToCategory | ArticleMode.LinkedToAttribute;
            ucArticlesNotLinkedGrid.ArticleMode = ArticleMode.NotLinked;
            ucAllArticlesGrid.ArticleMode = ArticleMode.AllArticles;
        }

        private void CategorySelectionChangedNotifier_Category_SelectionChanged(object sender, SelectedCategoryChangedEventArgs e)
        {
            string categoryName = UIHelpers.GetCategoryName(e.CategoryId);
            // The caption is updated for every sender. The filter is applied only when the change
            // comes from a TreeView and the id is positive, so a CategoryId of 0 changes the
            // caption but loads nothing.
            this.tpLinkedWithAttribute.Text = STR_DEFAULT_LINKED_TAB_NAME + " ( " + categoryName + " )";
            if (!(sender is TreeView))
            {
                return;
            }

            if (e.CategoryId <= 0)
            {
                return;
            }

            // The attribute is passed as null, so the linked filter targets the category alone.
            this.SetupFilerViewLinkedAndNotify(e.CategoryId, null);
        }

        private void AttributeSelectionChangedNotifier_Attribute_SelectionChanged(object sender, SelectedAttributeChangedEventArgs e)
        {
            // The caption changes only when exactly one attribute id arrives, but the filter below
            // always uses the first id, with the category passed as null.
            if(e.AttribuutesId.Count() == 1)
            {
                this.tpLinkedWithAttribute.Text = STR_DEFAULT_LINKED_TAB_NAME + " ( " + UIHelpers.GetLabelForTabPage(e.AttribuutesId[0]) + " )";
            }

            this.SetupFilerViewLinkedAndNotify(null, e.AttribuutesId[0]);
        }

        /// <summary>
        /// Ustawia UcFilter filer po articleName ArticleNumber
        /// </summary>
        /// <param name="categoryId">Id kategorii po które filtrujemy</param>
        /// <param name="attributeId">Id atrybui pou które filtrujemy</param>
        private void SetupFilerViewLinkedAndNotify(int? categoryId, int? attributeId)
        {
            // Starts from a linked filter (flag true) holding only the given id, then copies the
            // text fields from the linked filter control, turning blank values into null.
            // ArticleName is checked with IsNullOrWhiteSpace, so a name of "  " is dropped. Prefix
            // and Index use IsNullOrEmpty, so "  " is kept.
            FilterView myFilter = new FilterView(null, null, null, categoryId, attributeId, true);
            myFilter.ArticleName = !string.IsNullOrWhiteSpace(this.ucFilterLinkedArticles.ArticleName) ? this.ucFilterLinkedArticles.ArticleName : null;
            myFilter.Prefix = !string.IsNullOrEmpty(this.ucFilterLinkedArticles.Prefix) ? this.ucFilterLinkedArticles.Prefix : null;
            myFilter.Index = !string.IsNullOrEmpty(this.ucFilterLinkedArticles.Index) ? this.ucFilterLinkedArticles.Index : null;
            
            //Ustaw filtr i wyślij notyfikacje(na tej podstawie zostaną załadowane dane do kontolki
            this.ucFilterLinkedArticles.SetFilterAndNotify(myFilter);
        }

        #region Methods handling filtering events

        private void ucFilterAllArticles_Filter(object sender, FilterEventArgs e)
        {            
            // A null linked flag leaves the link state open; category and attribute come from this
            // tab's combo boxes.
            FilterView filter = new FilterView(e.Prefix, e.Index, e.ArticleName, e.CategoryId, e.AttributeId, null);
            this.ucAllArticlesGrid.SetFilter(filter, true);
        }

        private void ucFilterLinkedArticles_Filter(object sender, FilterEventArgs e)
        {
            FilterView filter = new FilterView(e.Prefix, e.Index, e.ArticleName, e.CategoryId, e.AttributeId, true);
            this.ucLinkedWithAttributeGrid.SetFilter(filter, true);
        }

        private void ucFilterArticlesNotLinked_Filter(object sender, FilterEventArgs e)
        {
            // Category and attribute are forced to null whatever the event carries, because this
            // tab hides those combo boxes.
            FilterView filter = new FilterView(e.Prefix, e.Index, e.ArticleName, null, null, false);
            this.ucArticlesNotLinkedGrid.SetFilter(filter, true);
        }

        #endregion

        /// <summary>
        /// Metoda przeładowuję kontrolkę na podstawie taba
        /// Oraz sprawdza czy zostal ustawiny filtr. Jesli nie, jest włączany ReadOnly  -  w kontrolce i usuwane są dane
        /// </summary>        
        private void tabcArticles_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage selectedPage = (sender as TabControl).SelectedTab;
            if (selectedPage == null)
            {
                // SelectedTab is null when the control has no pages.
                return;
            }

            //Przeładuj artykuły przypisane danej kontrolki (z drzewa kategorii lub atrybutów)
            if (selectedPage == tpLinkedWithAttribute)
            {
                // The linked grid reloads unconditionally; the other two tabs depend on their
                // filter's CanFilter.
                ucLinkedWithAttributeGrid.ReloadControlData();
            }
            //Przeładuj artykuły nieprzypisane danej kontrolki (z drzewa kategorii lub atrybutów) jeśli został ustawiony filt
            else if (selectedPage == tpNotLinkerArticles)
            {
                this.ReloadControlIfCanFilter(this.ucArticlesNotLinkedGrid, this.ucFilterArticlesNotLinked.CanFilter);
            }
            //Wszystkie artykuły
            else if (selectedPage == tpAllArticles)
            {
                this.ReloadControlIfCanFilter(this.ucAllArticlesGrid, this.ucFilterAllArticles.CanFilter);
            }
        }

        /// <summary>
        /// Reloads the grid when canFilter is true. When it is false, the grid is emptied rather
        /// than left holding rows from an earlier filter.
        /// </summary>
        private void ReloadControlIfCanFilter(UcArticlesGrid ucControl, bool canFilter)
        {
            if (ucControl == null)
            {
                return;
            }

            if (canFilter)
            {
                ucControl.ReloadControlData();
                return;
            }

            ucControl.CleanGrid();            
        }

        #endregion

        #region Filter settings
        private void SetupFilters()
        {
            this.SetupFilterLinkedArticles();
            this.SetupFilterNotLinkedArticles();
            this.SetupFilterAllArticles();
        }

        /// <summary>
        /// The linked tab takes its category and attribute from the tree, so the filter's own combo
        /// boxes are hidden.
        /// </summary>
        private void SetupFilterLinkedArticles()
        {
            this.ucFilterLinkedArticles.cmbAttributeName.Visible = false;
            this.ucFilterLinkedArticles.cmbCategoryName.Visible = false;
        }

        private void SetupFilterNotLinkedArticles()
        {
            this.ucFilterArticlesNotLinked.cmbAttributeName.Visible = false;
            this.ucFilterArticlesNotLinked.cmbCategoryName.Visible = false;
        }

        /// <summary>
        /// Only the all-articles filter keeps its combo boxes, and their selection handlers are
        /// wired here after Load.
        /// </summary>
        private void SetupFilterAllArticles()
        {
            this.ucFilterAllArticles.cmbCategoryName.SelectedIndexChanged += CmbCategoryName_SelectedIndexChanged;
            this.ucFilterAllArticles.cmbAttributeName.SelectedIndexChanged += CmbAttributeName_SelectedIndexChanged;
        }


        private void CmbCategoryName_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmbCategory = sender as ComboBox;
            if(cmbCategory == null)
            {
                return;
            }

            //Jeśli kategoria nie ma domyślnej wartości to wyłącz atrybuty, w przeciwnym wypadku włącz je
            this.ucFilterAllArticles.cmbAttributeName.Enabled = (cmbCategory.SelectedIndex != 0);
        }

        private void CmbAttributeName_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmbAttributes = sender as ComboBox;
            if(cmbAttributes == null)
            {
                return;
            }

            //Jeśli wybrany atrybul nie ma wartości domyślnej wyczyść filtr kategorii (ponieważ nazwa atrybutu zależy od kategori)
            if(cmbAttributes.SelectedIndex != 0 && this.ucFilterAllArticles.cmbCategoryName.SelectedIndex != 0)
            {
                this.ucFilterAllArticles.SetCategoryId(null);
                return;
            }

            // The cast requires the category combo's items to be KeyValuePair<int, string>. With
            // attribute index 0 and a selected item of (5, "X"), SetCategoryId(5) is called. A key
            // of 0 leaves the category id unchanged.
            KeyValuePair<int, string> category = (KeyValuePair<int, string>)this.ucFilterAllArticles.cmbCategoryName.SelectedItem;
            if(category.Key == 0)
            {
                return;
            }

            this.ucFilterAllArticles.SetCategoryId(category.Key);
           
        }
        #endregion
    }
}
