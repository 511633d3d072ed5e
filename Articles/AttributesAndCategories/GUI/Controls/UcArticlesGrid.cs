/*
 * Shows the articles that match the current Filter in a grid and lets the user assign or remove an
 * article's attribute from a right-click menu. A filter is set through SetFilter, and
 * ReloadControlData loads and binds the data on the UI thread through the scheduler captured in
 * the constructor. Attribute and category selections made in tree views arrive through static
 * notifier events and are kept in two fields. On right-click, those fields and the selected rows
 * decide which menu items are visible and enabled, and how the assign items are labelled. Each
 * menu action writes the change through the map client, then reloads the grid and clears the
 * selection.
 */
#region -------- using ...
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Helpers;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Model;
using FilterView = GALBEVIA.Articles.AttributesAndCategories.API.Filters.Filter;
#endregion

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Controls
{
	public partial class UcArticlesGrid : UserControl
    {
        /// <summary>
        /// Created in the constructor and used both to load articles and to change assignments;
        /// every call is made directly from UI event code.
        /// </summary>
        private SelroTro.Zwrotnica.AttributesAndCategories.ArticleToAttributeMapClient _clientArticleService;
        /// <summary>
        /// Captured from the constructing thread's synchronization context, so both tasks in
        /// ReloadControlData run on that UI thread; the control must therefore be constructed on
        /// the UI thread.
        /// </summary>
        private TaskScheduler _controlScheduler;

		// mode, determines columns that are visible
		private ArticleMode _articleMode;
		/// <summary>
		/// The setter does not reload; a new mode affects column visibility on the next
		/// ReloadControlData and affects the assign menu items on the next right-click.
		/// </summary>
		public ArticleMode ArticleMode
		{
			set
			{
				_articleMode = value;
			}
			get
			{
				return _articleMode;
			}
		}

		/// <summary>
		/// Assigned only through SetFilter; while it is null, ReloadControlData does nothing.
		/// </summary>
		public FilterView Filter { get; private set; }

		#region Category and Attribute selections
        /// <summary>
        /// Set from attribute-tree selection events; element 0 is the attribute that the assign
        /// actions write.
        /// </summary>
        private int[] _selectedAttributesIds;
		/// <summary>
		/// Set from category-tree selection events and cleared by any attribute selection; while it
		/// is non-null, the assign items are disabled.
		/// </summary>
		private int? _selectedCategoryId;
		#endregion

		#region labels for contexts
		/// <summary>
		/// Base texts for the assign items; SetupContextMenuLabels either shows them unchanged or
		/// appends a colon and the selected attribute's name.
		/// </summary>
		private string STR_ASSIGN_ATTRIBUTE_LABEL = @"Przypisz Atrybut ";
		private string STR_DELETE_ATTRIBUTE_LABEL = @"Usuń Atrybut";

		private string STR_ASSIGN_MULTISELECT_ATTRIBUTE_LABEL = @"Przypisz zaznaczone do Artybutu ";
		private string STR_DELETE_ASSIGN_MULTISELECT_ATTRIBUTE_LABEL = @"Usuń Atrybut/y z zaznaczonych";

		#endregion


        public UcArticlesGrid()
        {
            InitializeComponent();
            _clientArticleService = new SelroTro.Zwrotnica.AttributesAndCategories.ArticleToAttributeMapClient();
            _controlScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            // The notifier events are static, so Dispose removes these handlers.
            AttributeSelectionChangedNotifier.Attribute_SelectionChanged += AttributeSelectionChangedNotifier_Attribute_SelectionChanged;
            CategorySelectionChangedNotifier.Category_SelectionChanged += CategorySelectionChangedNotifier_Category_SelectionChanged;

            SetUpColumns();
            vdgvArticles.DataGrid.MouseUp += vdgvArticles_MouseUp;
        }

		private void SetUpColumns()
		{
			// Full-row selection makes a click select the whole row, so SelectedRows in the
			// right-click and multi-select handlers holds the rows the user picked.
			vdgvArticles.DataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			vdgvArticles.EnableFilteringAndSorting = false;
			vdgvArticles.DataGrid.AllowUserToResizeRows = false;

			colArtId.Visible = false;
		
		}

        private void CategorySelectionChangedNotifier_Category_SelectionChanged(object sender, SelectedCategoryChangedEventArgs e)
        {
            // Selection events from senders other than a TreeView leave the stored selection
            // unchanged.
            if (!(sender is TreeView))
                return;

            _selectedCategoryId = e.CategoryId;
        }


        private void AttributeSelectionChangedNotifier_Attribute_SelectionChanged(object sender, SelectedAttributeChangedEventArgs e)
        {
            if (!(sender is TreeView))
                return;

            _selectedAttributesIds = e.AttribuutesId;
			// Clearing the category lets a later single-attribute selection enable the assign
			// items again.
			_selectedCategoryId = null;
        }

		internal void SetFilter(FilterView filter, bool reload = true)
		{
			Filter = filter;

			// Pass false to store the filter without loading, for example before the control has
			// loaded; the Load handler then performs the reload.
			if (reload)
				ReloadControlData();
		}

		private void UcArticlesGrid_Load(object sender, EventArgs e)
		{
			if (this.DesignMode)
				return;

            ReloadControlData();
        }


        public void ReloadControlData()
        {
            Console.WriteLine(string.Format("{0}, {1}", this.Name, DateTime.Now));
            Console.WriteLine(this.ArticleMode);

            if (Filter == null)
                return;

            // The category column is shown only in AllArticles mode, while the attribute column is
            // shown when any of the three flags is set.
            colCategoryName.Visible = this.ArticleMode.HasFlag(ArticleMode.AllArticles);
            colAttributeName.Visible = this.ArticleMode.HasFlag(ArticleMode.AllArticles) |
                                                                this.ArticleMode.HasFlag(ArticleMode.LinkedToAttribute) |
                                                                this.ArticleMode.HasFlag(ArticleMode.LinkedToCategory);


            Task<ArticleViewCollectionExtended> getArticlesTask = Task<ArticleViewCollectionExtended>.Factory
                .StartNew(() =>
                {
                    SelroTro.Ogolne.PleaseWaitSmall.Show(this, @"Pobieranie danych");
                    Application.UseWaitCursor = true;
                    // Runs on the UI thread because the task is queued to the UI scheduler; the
                    // wait dialog and wait cursor are set before the blocking client call.
                    return LoadAllArticles(Filter);
                }, CancellationToken.None, TaskCreationOptions.PreferFairness, _controlScheduler);

            // The grid is bound only from here, after the data has loaded. The wait dialog and
            // wait cursor opened by the first task are closed in PopulateDataGridExtended, or here
            // when the load failed, and the failure is shown.
            Task task = Task.Factory.StartNew(() =>
            {
                try
                {
                    // Result waits for the loading task, and a failure in LoadAllArticles surfaces
                    // here as an AggregateException whose inner exception message is shown.
                    PopulateDataGridExtended(getArticlesTask.Result);
                }
                catch (AggregateException ex)
                {
                    SelroTro.Ogolne.PleaseWaitSmall.Close();
                    Application.UseWaitCursor = false;
                    MessageBox.Show(ex.InnerException.Message, @"Pobieranie danych", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }, CancellationToken.None, TaskCreationOptions.PreferFairness, _controlScheduler);

        }

        internal void CleanGrid()
        {
            // Binding an empty collection clears the rows but keeps Filter, so the next
            // ReloadControlData repopulates the grid.
            vdgvArticles.DataGrid.DataSource = new ArticleViewCollectionExtended();
            vdgvArticles.DataGrid.Refresh();
        }


        private ArticleViewCollectionExtended LoadAllArticles(FilterView filter)
        {
            if (filter == null)
                return new ArticleViewCollectionExtended();

            int[] selectedOneCategory = null;
            int[] selectedOneAttribute = null;
            // Each optional filter id becomes a one-element array or stays null; for example,
            // CategoryId 12 with no AttributeId passes [12] and null to the client.
            if (filter.CategoryId != null)
                selectedOneCategory = new int[1] { filter.CategoryId.Value };
            if (filter.AttributeId != null)
                selectedOneAttribute = new int[1] { filter.AttributeId.Value };
            return new ArticleViewCollectionExtended(
                _clientArticleService.GetFilteredArticles(filter.Prefix, filter.Index, filter.ArticleName, selectedOneCategory, selectedOneAttribute, filter.Assigned));
        }


		private void PopulateDataGridExtended(ArticleViewCollectionExtended articles)
		{
			vdgvArticles.DataGrid.DataSource = articles;

			// For a null collection the lifted comparison is false and the refresh is skipped; any
			// non-null collection, even an empty one, is refreshed.
			if (articles?.Count >= 0)
				vdgvArticles.DataGrid.Refresh();

			SelroTro.Ogolne.PleaseWaitSmall.Close();
			Application.UseWaitCursor = false;
		}


		private void vdgvArticles_MouseUp( object sender, MouseEventArgs e )
		{
			//right click selecione/click multi select
			if (e.Button != MouseButtons.Right)
				return;

			// Find mouse location
			var hitTestInfo = vdgvArticles.DataGrid.HitTest(e.X, e.Y);

			// Clicks on headers or on empty grid area open no menu.
			if (hitTestInfo.Type != DataGridViewHitTestType.Cell)
				return; // no current cell clicked

			// for one item selection
			if (!vdgvArticles.DataGrid.Rows[hitTestInfo.RowIndex].Selected)
			{
				// Right-clicking an unselected row replaces the selection with that row, while
				// right-clicking a row that is already in a multi-selection keeps that selection
				// so the multi-select items act on all of it.
				vdgvArticles.DataGrid.ClearSelection();
				vdgvArticles.DataGrid.Rows[hitTestInfo.RowIndex].Selected = true;
			}

			// we take note of selections
			var selectedRows = vdgvArticles.DataGrid.SelectedRows.Cast<DataGridViewRow>();

			if (selectedRows == null)
				return; // nothing selected

			// do all selected rows have an attribute assigned?
			var allSelectedRowsHaveAssignedAttribute = !selectedRows.Any(
				r => 
				{
					//UWAGA - przy filtrowaniu, sortowaniu zmienia sie nr kolumny z rowiindex na cos innego
					var rowViewModel = r.DataBoundItem as IArticleViewModel;
					// Rows not bound to an article view model count as unassigned, which disables
					// the multi-select delete.
					if (rowViewModel == null)
						return true;
					return rowViewModel.AttributeId == null;
				});

			//  handle cmstrip popup
			ShowSingleOperations(selectedRows.Count() <= 1);
			// Exactly one group is shown: a single selected row shows the single items, and two or
			// more rows show the multi-select items.
			ShowMultiSelectOperations(selectedRows.Count() > 1);

			//   UPDATE (set/assign attribute popup MenuItem label) according to selection
			SetupContextMenuLabels(_selectedAttributesIds, _selectedCategoryId);

			//  make sure proper menu options are available(e.g. Delete assignment, Set assignment)
			CheckMenuOptions(hitTestInfo.RowIndex);

			//  enable/disable delete attribute assignment from selection
			this.ctsMenuItemDeleteAttributeAssigmentMultiSelect.Enabled = allSelectedRowsHaveAssignedAttribute;

			//  ... dispaly context strip
			cmsArticleMapOperations.Show(vdgvArticles, e.Location);

		}

		private void SetupContextMenuLabels(int[] selectedAttributesIds, int? selectedCategoryId)
		{
			// For example, ids [3, 5] or any stored category id count as multiple, while ids [7]
			// with no category does not.
			bool isMultipleSelection = ((selectedAttributesIds != null) && (selectedAttributesIds.Count() > 1))
							 || selectedCategoryId != null;

			if (isMultipleSelection
				|| selectedAttributesIds == null)// in case attribute was not selected, 
			{
				this.ctsMenuItemAssignArticleToAttribute.Text = STR_ASSIGN_ATTRIBUTE_LABEL;
				this.ctsMenuItemAssignArticleToAttributeMultiSelect.Text = STR_ASSIGN_MULTISELECT_ATTRIBUTE_LABEL;
				EnableAssignMenuOptions(false);// disable menu option DO NOT ALLOW to select Artcile-context menu from selection
			}
			else
			{
				// With ids [7] and no category, both assign items show the name of attribute 7 and
				// are enabled.
				this.ctsMenuItemAssignArticleToAttribute.Text = STR_ASSIGN_ATTRIBUTE_LABEL + @": " + UIHelpers.GetAttributeName(selectedAttributesIds[0]);
				this.ctsMenuItemAssignArticleToAttributeMultiSelect.Text = STR_ASSIGN_MULTISELECT_ATTRIBUTE_LABEL + @": " + UIHelpers.GetAttributeName(selectedAttributesIds[0]);
				EnableAssignMenuOptions(true);// menu option AVAIABLE - ALLOW for selecting Artcile-context menu
			}
		}

		private void EnableAssignMenuOptions(bool enable)
		{
			this.ctsMenuItemAssignArticleToAttribute.Enabled = enable;
			this.ctsMenuItemAssignArticleToAttributeMultiSelect.Enabled = enable;
		}

		private void CheckMenuOptions(int rowIndex)
		{
			if (rowIndex < 0)
				return; // no Row selected

			// The single items act on the first selected row in grid order, which in single mode
			// is the right-clicked row.
			var selectedRowIndex = vdgvArticles.DataGrid.Rows.GetFirstRow(DataGridViewElementStates.Selected);
			if (selectedRowIndex < 0)
				return; // no Row selected

			var rowValue = vdgvArticles.DataGrid.Rows[selectedRowIndex].DataBoundItem as IArticleViewModel;

			if (rowValue == null)
				return;

			// The single delete is enabled only when that row already has an attribute; an early
			// return leaves its Enabled state unchanged.
			this.ctsMenuItemDeleteAttributeAssigment.Enabled = rowValue.AttributeId != null;
		}
		private bool AssignAttributeVisible
		{
			// HasFlag with the combined value requires both flags, so the assign items are hidden
			// only when the mode has both LinkedToCategory and LinkedToAttribute set;
			// LinkedToCategory alone keeps them visible.
			get { return !_articleMode.HasFlag(ArticleMode.LinkedToCategory | ArticleMode.LinkedToAttribute); }
		}
		private void ShowSingleOperations(bool show)
		{
			this.ctsMenuItemAssignArticleToAttribute.Visible = AssignAttributeVisible & show;
			// Only the assign item also depends on the mode; the delete item follows the
			// single-or-multiple choice alone.
			this.ctsMenuItemDeleteAttributeAssigment.Visible = show;
		}
		private void ShowMultiSelectOperations(bool show)
		{
			this.ctsMenuItemAssignArticleToAttributeMultiSelect.Visible = AssignAttributeVisible & show;
			this.ctsMenuItemDeleteAttributeAssigmentMultiSelect.Visible = show;
		}

		// assign single
		private void ctsMenuItemAssignArticleToAttribute_Click(object sender, EventArgs e)
		{
			var selectedRowIndex = vdgvArticles.DataGrid.Rows.GetFirstRow(DataGridViewElementStates.Selected);
			if (selectedRowIndex < 0)
				return; // no Row selected

			var rowValue = vdgvArticles.DataGrid.Rows[selectedRowIndex].DataBoundItem as IArticleViewModel;
			if (rowValue == null)
				return;

			// display confirmation dlg
			if (rowValue.AttributeId != null)
			{
				// The overwrite prompt appears only when the article already has an attribute, and
				// answering No cancels the change.
				if (MessageBox.Show(@"Czy nadpisać Atrybut wybranego Artykułu?", @"Przypisanie Atrybutu do Artykułu",
											MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
			}
				
			// and finally save the mapping 
			_clientArticleService.ChangeAssignedAttribute(rowValue.ArticleId, _selectedAttributesIds[0]);

			// Reloading with the same Filter rebinds the grid so that it shows the new assignment.
			ReloadControlData();
			vdgvArticles.DataGrid.ClearSelection();
		}

		// delete single
		private void ctsMenuItemDeleteAttributeAssigment_Click(object sender, EventArgs e)
		{
			var selectedRowIndex = vdgvArticles.DataGrid.Rows.GetFirstRow(DataGridViewElementStates.Selected);
			if (selectedRowIndex < 0)
				return; // no Row selected

			var rowValue = vdgvArticles.DataGrid.Rows[selectedRowIndex].DataBoundItem as IArticleViewModel;
			if (rowValue == null)
				return;

			// display confirmation dlg
			if (MessageBox.Show(@"Usunąć przypisanie Atrybutu do Artykułu?", @"Usuwanie przypisania atrybutu",
										MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			// and finally save the mapping 
			_clientArticleService.ChangeAssignedAttribute(rowValue.ArticleId, null);

			ReloadControlData();
			vdgvArticles.DataGrid.ClearSelection();

		}

		// assign mutliple
		private void ctsMenuItemAssignArticleToAttributeMultiSelect_Click(object sender, EventArgs e)
		{
            try
            {
                var selectedRows = vdgvArticles.DataGrid.SelectedRows.Cast<DataGridViewRow>();

                if (selectedRows == null)
                    return;

                // This projection is re-run by each later enumeration, so the confirmation check
                // and the id list read the rows' current state.
                var rowsValue = selectedRows.Select(r => r.DataBoundItem as IArticleViewModel);
                var anyRowWithAssignedAttribute = rowsValue.Any(av =>
                {
                    if (av.AttributeId != null)
                        return true;
                    return false;
                });

                // The overwrite prompt appears only when at least one selected article already has
                // an attribute.
                if (anyRowWithAssignedAttribute)
                {
                    if (MessageBox.Show(@"Czy nadpisać Atrybut wybranych Artykułów?", @"Przypisanie Atrybutu do wielu Artykułów",
                                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }

                SelroTro.Ogolne.PleaseWaitSmall.Show(this.vdgvArticles, "Trwa aktualizacja danych.");
                var selectdetdArticlesIDs = rowsValue.Select(av => av.ArticleId).ToArray();
                // One client call updates all selected articles to the single selected attribute.
                _clientArticleService.ChangeAssignedAttribute(selectdetdArticlesIDs, _selectedAttributesIds[0]);
            }
            catch (Exception ex)
            {
                // The error is recorded under the handler name and caption, then rethrown, so the
                // reload below is skipped.
                new SelroTro.Zwrotnica.ZWInne().ZapiszBlad(@"ctsMenuItemAssignArticleToAttributeMultiSelect_Click", @"Przypisanie Atrybutu do wielu Artykułów", ex);
                throw;
            }
            finally
            {
                // Runs on every exit from the try block, including a cancelled confirmation, so
                // the wait dialog is always closed.
                SelroTro.Ogolne.PleaseWaitSmall.Close();
            }

			// Reached only when the update call returned without an exception.
			ReloadControlData();
			vdgvArticles.DataGrid.ClearSelection();
		}

		// delete mutliple
		private void ctsMenuItemDeleteAttributeAssigmentMultiSelect_Click(object sender, EventArgs e)
		{
            try
            {
                var selectedRows = vdgvArticles.DataGrid.SelectedRows.Cast<DataGridViewRow>();

                if (selectedRows == null)
                    return; // nothing selected

                // get selected Articles using idices
                var rowsValue = selectedRows.Select(r => r.DataBoundItem as IArticleViewModel);

                // display confirmation dlg
                if (MessageBox.Show(@"Usunąć przypisanie Atrybutu do Wybranych Artykułów?", @"Usuwanie przypisania atybutu/ów",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                SelroTro.Ogolne.PleaseWaitSmall.Show(this.vdgvArticles, "Trwa aktualizacja danych.");
                var selectdetdArticlesIDs = rowsValue.Select(av => av.ArticleId).ToArray();
                // A null attribute id removes the assignment from every selected article in one
                // call.
                _clientArticleService.ChangeAssignedAttribute(selectdetdArticlesIDs, null);
            }
            catch (Exception ex)
            {
                new SelroTro.Zwrotnica.ZWInne().ZapiszBlad(@"ctsMenuItemDeleteAttributeAssigmentMultiSelect_Click", @"Usuwanie przypisania atybutu/ów", ex);
                throw;
            }
            finally
            {
                SelroTro.Ogolne.PleaseWaitSmall.Close();
            }

			ReloadControlData();
			vdgvArticles.DataGrid.ClearSelection();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The static notifier events would otherwise keep this disposed control referenced
                // and keep calling its handlers on later tree selections.
                CategorySelectionChangedNotifier.Category_SelectionChanged -= CategorySelectionChangedNotifier_Category_SelectionChanged;
                AttributeSelectionChangedNotifier.Attribute_SelectionChanged -= AttributeSelectionChangedNotifier_Attribute_SelectionChanged;
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
