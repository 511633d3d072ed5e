/*
 * Shows categories as root nodes of a tree and their attributes as child nodes, and turns context
 * menu commands, label edits and drag and drop into calls on the category, attribute and
 * article-to-attribute service clients. Data is loaded through the UI thread's task scheduler when
 * the control loads or when ReloadControlData is called. Each node's Tag holds its category or
 * attribute view model, and the handlers tell the two kinds apart by whether the node has a
 * parent. Create commands add a node with a numbered default name and open label editing;
 * AfterLabelEdit then validates the new name, checks that it is unique and renames the item
 * through the service. Releasing the mouse reports the selected category or attribute through
 * static notifiers, depending on ViewMode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules;
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Rules;
using ArticleToAttribute = SelroTro.Zwrotnica.AttributesAndCategories.ArticleToAttributeMapClient;
using AttributeGuiModel = GALBEVIA.Articles.AttributesAndCategories.GUI.Model.AttributeViewModel;
using AttributeGuiModelCollection = GALBEVIA.Articles.AttributesAndCategories.GUI.Model.AttributeViewCollection;
using AttributeService = SelroTro.Zwrotnica.AttributesAndCategories.AttributeClient;
using AttributeServiceModel = SelroTro.Zwrotnica.AttributesAndCategories.Model.AttributeClientModel;
using AttributeServiceModelCollection =
    System.Collections.Generic.List<SelroTro.Zwrotnica.AttributesAndCategories.Model.AttributeClientModel>;
using CategoryGuiModel = GALBEVIA.Articles.AttributesAndCategories.GUI.Model.CategoryViewModel;
using CategoryGuiModelCollection = GALBEVIA.Articles.AttributesAndCategories.GUI.Model.CategoryViewCollection;
using CategoryService = SelroTro.Zwrotnica.AttributesAndCategories.CategoryClient;
using CategorySelectionNotifier =
    GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers.CategorySelectionChangedNotifier;
using AttributeSelectionNotifier = GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers.AttributeSelectionChangedNotifier;
using IValidationRulesKeeper = GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Interface.IValidationRulesKeeper;
using IValidationRule = GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Interface.IValidationRule;
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Exceptions;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Controls
{
    public partial class UcCategoriesAndAttributesTreeView : UserControl
    {
        #region private fields

        /// <summary>
        /// Context strings passed to IsValidName, so that validation messages name the kind of
        /// object being checked.
        /// </summary>
        private const string STR_CATEGORY = "Kategoria";
        private const string STR_ATTRIBUTE = "Atrybut";

        /// <summary>
        /// Base for generated category names; CreateCategoryName appends a space and a number to
        /// it.
        /// </summary>
        private string _STR_DEFAULT_CATEGORY_NAME = "Nowa Kategoria";

        private string _STR_DEFAULT_ATTRIBUTE_NAME = "Nowy Atrybut";

        /// <summary>
        /// Counter for generated category names. It is never reset, so numbering keeps rising for
        /// the life of the control: after a name ending in 2 has been taken, the next attempt
        /// starts at 3.
        /// </summary>
        private int _newCategoryNameNumber = 0;


        /// <summary>
        /// Counter for generated attribute names. CreateAttributeName sets it back to 0 before it
        /// returns, so each new attribute starts trying from 1 again.
        /// </summary>
        private int _newAttributeNameNumber = 0;

        private AttributeService _clientAttributeService;
        private CategoryService _clientCategoryService;

        /// <summary>
        /// Scheduler for the synchronization context that was current when the constructor ran;
        /// ReloadControlData queues both of its tasks here.
        /// </summary>
        private TaskScheduler _controlScheduler;
        /// <summary>
        /// Text colour for nodes whose model has IsEditable false; editable nodes are drawn in
        /// black.
        /// </summary>
        private Color notEditableColor = Color.Blue;

        /// <summary>
        /// Text captured in BeforeLabelEdit, restored when a rename is refused because the category
        /// name already exists.
        /// </summary>
        private string _originalNodeName = string.Empty;

        /// <summary>
        /// Replaced with a new instance on each label edit, so rules added for one edit do not
        /// carry over to the next.
        /// </summary>
        private IValidationRulesKeeper _validator;
        private ViewMode _viewMode;

        #endregion

        #region public properties

        /// <summary>
        /// Normal reports each selection through the category or attribute notifiers; Choose
        /// reports only attribute picks, as handled in MouseUp.
        /// </summary>
        public ViewMode ViewMode
        {
            get { return _viewMode; }
            set { _viewMode = value; }
        }

        /// <summary>
        /// The tree has two levels, so any selected node that has a parent is an attribute and any
        /// root node is a category.
        /// </summary>
        public bool SelectedNodeIsAttribute
        {
            get
            {
                if (tvCategoriesAndAttributes.SelectedNode == null)
                    return false;

                // A root node is a category.
                if (tvCategoriesAndAttributes.SelectedNode.Parent == null)
                    return false;

                return true;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// TaskScheduler.FromCurrentSynchronizationContext throws when the calling thread has no
        /// synchronization context, so the control must be built on the UI thread.
        /// </summary>
        public UcCategoriesAndAttributesTreeView()
        {
            InitializeComponent();

            _clientAttributeService = new AttributeService();
            _clientCategoryService = new CategoryService();

            // Captured here so that later loads and tree updates run on the thread that owns the
            // TreeView.
            _controlScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            _viewMode = ViewMode.Normal;

            // Used for validation; AfterLabelEdit replaces it with a new instance each time.
            _validator = new RulesValidator();
        }

        #endregion

        #region Control Common Methods

        /// <summary>
        /// Runs the first load when the control is shown.
        /// </summary>
        private void ucCategoriesAndAttributesTreeView_Load(object sender, EventArgs e)
        {
            // Skips loading in the designer, where the service clients should not be called.
            if (DesignMode)
                return;

            ReloadControlData();
        }

        /// <summary>
        /// Can be called again at any time to rebuild the tree from the services; PopulateTreeView
        /// clears the old nodes first.
        /// </summary>
        public void ReloadControlData()
        {
            // LoadCategories is queued to the UI scheduler, so the service call runs on the UI
            // thread.
            var getCatTask = Task<CategoryGuiModelCollection>.Factory.StartNew(LoadCategories,
                CancellationToken.None, TaskCreationOptions.PreferFairness,
                _controlScheduler);

            // Queued after the first task on the same scheduler, this task reads its Result and
            // then fills the tree.
            Task.Factory.StartNew(() => { PopulateTreeView(getCatTask.Result); }, CancellationToken.None,
                TaskCreationOptions.PreferFairness,
                _controlScheduler);
        }

        /// <summary>
        /// Builds all the nodes into a list before touching the tree, then swaps them in with one
        /// AddRange.
        /// </summary>
        private void PopulateTreeView(CategoryGuiModelCollection categories)
        {
            var nodeCategory = new List<TreeNode>();
            foreach (var category in categories)
            {
                // Makes one attribute service call per category, so a list of 10 categories means
                // 10 calls.
                var attributes = PopulateAttributes(category.Id);

                // Attribute nodes become the category node's children, and the category model is
                // stored in Tag for later casts.
                nodeCategory.Add(new TreeNode(category.Name, attributes)
                {
                    Tag = category,
                    ForeColor = category.IsEditable ? Color.Black : notEditableColor
                });
            }

            // The tree is cleared first, so each call to ReloadControlData shows the categories once.
            tvCategoriesAndAttributes.Nodes.Clear();
            tvCategoriesAndAttributes.Nodes.AddRange(nodeCategory.ToArray());
        }


        /// <summary>
        /// Returns the child nodes for one category, each holding its attribute model in Tag and
        /// coloured by IsEditable.
        /// </summary>
        private TreeNode[] PopulateAttributes(int categoryId)
        {
            var attributes = new AttributeGuiModelCollection(_clientAttributeService.GetAttributesByCategoryId(categoryId));


            return attributes.Select(a => new TreeNode(a.Name)
            {
                Tag = a,
                ForeColor = a.IsEditable ? Color.Black : notEditableColor
            }).ToArray();
        }

        #endregion

        #region Label Edit

        /// <summary>
        /// Puts back the text a node had before editing began; it is used when a duplicate category
        /// name is refused.
        /// </summary>
        private void SetOriginalNodeText(TreeNode node, string originalText)
        {
            node.Text = originalText;
        }

        /// <summary>
        /// Remembers the current text so that it can be restored if the rename is rejected.
        /// </summary>
        private void tvCategoriesAndAttributes_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A blank text is not stored, so the value from the previous edit stays in place.
            if (string.IsNullOrWhiteSpace(e.Node?.Text))
                return;

            _originalNodeName = e.Node?.Text;
        }

        /// <summary>
        /// Commits a rename only after the validation rules and the uniqueness check pass; on
        /// failure it cancels the edit and reopens the editor on the same node.
        /// </summary>
        private void tvCategoriesAndAttributes_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when editing ends without a new text, so there is nothing to check or
            // save.
            if (e.Label == null)
                return;

            // The rules require a name, forbid invalid characters and allow at most 50 characters,
            // the same rules used by IsValidName.
            _validator = new RulesValidator();
            _validator.AddRule(new ObjectMustContainName(e.Label, "Kategoria/Atrybut"));
            _validator.AddRule(new ObjectCannotContainInvalidCharacters(e.Label, "Kategoria/Atrybut"));
            _validator.AddRule(new ObjectLenghtCannotBeGreaterThan(e.Label, 50, "Kategoria/Atrybut"));

            try
            {
                _validator.CheckRules("Edycja Nazwy");
            }
            catch (ViewValidationRulesException ex)
            {
                e.CancelEdit = true;
                MessageBox.Show(ex.Message, ex.ViewValidationRulesOperationNameSet, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                // Reopens the editor so that the user can correct the name at once.
                e.Node.BeginEdit();
                return;
            }

            // Ends editing and keeps the new label (false means it is not cancelled) before the
            // uniqueness checks run.
            e.Node.EndEdit(false);

            // Root nodes are categories and child nodes are attributes; the two branches call
            // different services.
            if (e.Node.Parent == null) //CATEGORY
            {
                var category = (CategoryGuiModel) e.Node.Tag;

                // Category names must be unique across all categories, so the check takes no
                // parent id. The model and the node text take the new name only once it passes.
                if (_clientCategoryService.CheckNameExists(e.Label))
                {
                    e.CancelEdit = true;
                    MessageBox.Show("Nazwa Kategori musi być unikalna", "Zmiana nazwy", MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                    SetOriginalNodeText(e.Node, _originalNodeName);
                    e.Node.BeginEdit();
                    return;
                }

                // The model and the node text both take the new label before the service rename,
                // so the tree and the model agree.
                category.Name = e.Node.Text = e.Label;
                _clientCategoryService.RenameCategory(category.Id, category.Name);
            }
            else //ATTRIBUTE
            {
                var attribute = (AttributeGuiModel) e.Node.Tag;
                // Attribute names only need to be unique within their category, so the parent
                // category's id is passed to the name check.
                var category = (CategoryGuiModel) e.Node.Parent.Tag;
                if (_clientAttributeService.CheckNameExists(e.Label, category.Id))
                {
                    e.CancelEdit = true;
                    MessageBox.Show("Nazwa atrybutu musi być unikalna w ramach kategorii", "Zmiana nazwy",
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Node.BeginEdit();
                    return;
                }

                // The node text is not set here; since CancelEdit stays false, the TreeView
                // applies the label itself.
                attribute.Name = e.Label;
                _clientAttributeService.RenameAttribute(attribute.Id, attribute.Name);
            }
        }

        #endregion

        #region Right Click Events

        /// <summary>
        /// Any mouse click selects the clicked node, so the menu handlers can work on SelectedNode.
        /// </summary>
        private void tvCategoriesAndAttributes_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node == null)
                return;

            // Selecting on right click as well ensures the context menu acts on the node under the
            // cursor.
            tvCategoriesAndAttributes.SelectedNode = e.Node;

            if (e.Button == MouseButtons.Right)
                RightMouseNodeClick(sender, e);
        }

        /// <summary>
        /// Shows the category menu for root nodes and the attribute menu for child nodes, after
        /// enabling items to match the node's editability.
        /// </summary>
        private void RightMouseNodeClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (null == e.Node)
                return;

            // A root node is a category, so its Tag is a category model.
            if (e.Node.Parent == null)
            {
                PrepareMenuItems(((GUI.Model.CategoryViewModel) e.Node.Tag).IsEditable);
                ctxCategory.Show(MousePosition);
            }
            else
            {
                PrepareMenuItems(((GUI.Model.AttributeViewModel) e.Node.Tag).IsEditable);
                ctxAttribute.Show(MousePosition);
            }
        }

        /// <summary>
        /// Sets rename and delete in both menus from one flag: for a non-editable item with
        /// IsEditable false, both are greyed out.
        /// </summary>
        private void PrepareMenuItems(bool IsEditable)
        {
            ChangeCategoryNameToolStripMenuItem.Enabled = IsEditable;
            DeleteCategoryToolStripMenuItem.Enabled = IsEditable;
            ChangeAttributeNameToolStripMenuItem.Enabled = IsEditable;
            DeleteAttributeToolStripMenuItem.Enabled = IsEditable;
            // Turned back on here because MouseDown on an empty tree switches it off.
            CreateAttributeUnderCategoryToolStripMenuItem.Enabled = true;
        }

        #endregion

        #region Get Categories

        /// <summary>
        /// Runs on the UI scheduler from ReloadControlData and wraps the service models in the view
        /// collection.
        /// </summary>
        private CategoryGuiModelCollection LoadCategories()
        {
            var clientModel = _clientCategoryService.GetCategories();
            return new CategoryGuiModelCollection(clientModel);
        }

        #endregion

        #region Category Changes

        /// <summary>
        /// Creates the category in the service first and adds a node only if that succeeds, then
        /// opens editing so that the user can replace the generated name.
        /// </summary>
        private void CreateNewCategoryToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Yields the first numbered default name that passes validation and is not yet used,
            // for example the default name followed by 1, or 2 if 1 is taken.
            string categoryName = CreateCategoryName(_STR_DEFAULT_CATEGORY_NAME);

            int categoryId = -1;

            try
            {
                categoryId = _clientCategoryService.CreateCategory(categoryName);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            // The new category is marked editable; its node keeps the default text colour.
            var category = new CategoryGuiModel(categoryId, categoryName, true);

            var node = new TreeNode(categoryName);
            node.Tag = category;
            tvCategoriesAndAttributes.Nodes.Add(node);
            tvCategoriesAndAttributes.SelectedNode = node;
            // Selecting the new node first lets the rename handler start editing on it.
            ChangeCategoryNameToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Opens in-place editing on the selected node; the rename itself is saved in
        /// AfterLabelEdit.
        /// </summary>
        private void ChangeCategoryNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvCategoriesAndAttributes.SelectedNode == null)
                return;

            // TreeNode.BeginEdit throws unless LabelEdit is true on the TreeView, so it is turned
            // on first.
            tvCategoriesAndAttributes.LabelEdit = true;
            // Avoids restarting an edit that is already in progress.
            if (!tvCategoriesAndAttributes.SelectedNode.IsEditing)
            {
                tvCategoriesAndAttributes.SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// Deletes only a category that has no attributes, and only after the user confirms.
        /// </summary>
        private void DeleteCategoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A selected attribute node is ignored.
            if (tvCategoriesAndAttributes.SelectedNode?.Parent != null)
                return;

            var category = (CategoryGuiModel) tvCategoriesAndAttributes.SelectedNode.Tag;

            if (
                MessageBox.Show("Czy chcesz usunać Kategorię :\"" + category.Name + "\" ?", "Usuwanie Kategorii",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // check if category contains attributes
            var attributesInCategory = _clientAttributeService.GetAttributesByCategoryId(category.Id);
            // return error 'cannot delete if there are attributes already'
            if (attributesInCategory.Count() > 0)
            {
                MessageBox.Show("Nie można usunać Kategorii do której przypisane są Atrybuty", "Usuwanie Kategorii",
                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // The service deletion comes before the node is removed, so the tree changes only
            // after the service call returns.
            _clientCategoryService.DeleteCategory(category.Id);

            tvCategoriesAndAttributes.Nodes.Remove(tvCategoriesAndAttributes.SelectedNode);
            tvCategoriesAndAttributes.SelectedNode = null;
        }

        #endregion

        #region Attribute Changes

        /// <summary>
        /// Handles the category menu: the new attribute goes under the selected category node.
        /// </summary>
        private void CreateAttributeUnderCategoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a root (category) node can receive the new attribute here.
            if (tvCategoriesAndAttributes.SelectedNode.Parent != null)
                return;

            var category = (CategoryGuiModel) tvCategoriesAndAttributes.SelectedNode.Tag;

            if (category == null)
                return;

            var node = CreateAttribute(category);
            if (node == null)
                return;

            tvCategoriesAndAttributes.SelectedNode.Nodes.Add(node);
            tvCategoriesAndAttributes.SelectedNode = node;
            ChangeAttributeNameToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Handles the attribute menu: the new attribute is added as a sibling of the selected
        /// attribute, in the same category.
        /// </summary>
        private void CreateNewAttributeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvCategoriesAndAttributes.SelectedNode.Parent == null)
                return;

            // The selected node is an attribute, so its parent's Tag holds the category.
            var category = (CategoryGuiModel) tvCategoriesAndAttributes.SelectedNode.Parent.Tag;

            var node = CreateAttribute(category);
            if (node == null)
                return;

            // Added to the parent category's nodes, not under the selected attribute.
            tvCategoriesAndAttributes.SelectedNode.Parent.Nodes.Add(node);
            tvCategoriesAndAttributes.SelectedNode = node;
            ChangeAttributeNameToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Returns an unattached node for a new attribute, or null when there is no category or the
        /// service throws InvalidOperationException; callers add the node only when it is not null.
        /// </summary>
        private TreeNode CreateAttribute(CategoryGuiModel category)
        {
            if (category == null)
                return null;

            string atrybuteName = CreateAttributeName(_STR_DEFAULT_ATTRIBUTE_NAME, category.Id);
            int attributeId = -1;
            try
            {
                attributeId = _clientAttributeService.CreateAttribute(atrybuteName, category.Id);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }

            // The new attribute is marked editable, and its node keeps the default text colour.
            AttributeGuiModel attribute = new AttributeGuiModel(attributeId, atrybuteName, true);

            var node = new TreeNode(atrybuteName);
            node.Tag = attribute;

            return node;
        }

        /// <summary>
        /// Same as the category rename, but only for child (attribute) nodes.
        /// </summary>
        private void ChangeAttributeNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvCategoriesAndAttributes.SelectedNode?.Parent == null)
                return;

            tvCategoriesAndAttributes.LabelEdit = true;
            if (!tvCategoriesAndAttributes.SelectedNode.IsEditing)
            {
                tvCategoriesAndAttributes.SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// Deletes an attribute only after confirmation and only when no articles are linked to it.
        /// </summary>
        private void DeleteAttributeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvCategoriesAndAttributes.SelectedNode?.Parent == null)
                return;

            var attribute = (AttributeGuiModel) tvCategoriesAndAttributes.SelectedNode.Tag;

            if (
                MessageBox.Show("Czy chcesz usunąć Atrybut: \"" + attribute.Name + "\" ?", "Usuwanie Atrybutu",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // Looks up articles mapped to this one attribute id; any result blocks the delete.
            var articles = new ArticleToAttribute().GetArticlesByAttributeIds( new int [] { attribute.Id } );
            if ( articles.Count() > 0 )
            {
                MessageBox.Show("Nie można usunać Atrybutu do którego są przypisane Artykuły!", "Usuwanie Atrybutu", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            _clientAttributeService.DeleteAttribute(attribute.Id);

            // The attribute node sits beneath a category, so it removes itself from its parent.
            tvCategoriesAndAttributes.SelectedNode.Remove();
            tvCategoriesAndAttributes.SelectedNode = null;
        }

        #endregion

        #region Drag & Drop

        /// <summary>
        /// Starts a move drag for left-button drags; the dragged TreeNode itself is the drag data
        /// read back in DragDrop.
        /// </summary>
        private void tvCategoriesAndAttributes_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Accepts whatever effect the source allows, which is Move from ItemDrag.
        /// </summary>
        private void tvCategoriesAndAttributes_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// Selects the node under the cursor while dragging, which, with HideSelection off,
        /// highlights the drop target.
        /// </summary>
        private void tvCategoriesAndAttributes_DragOver(object sender, DragEventArgs e)
        {
            Point targetPoint = tvCategoriesAndAttributes.PointToClient(new Point(e.X, e.Y));
            tvCategoriesAndAttributes.SelectedNode = tvCategoriesAndAttributes.GetNodeAt(targetPoint);
        }

        /// <summary>
        /// Moves an editable attribute to another category, in the service and in the tree, when
        /// the target category has no attribute of the same name.
        /// </summary>
        private void tvCategoriesAndAttributes_DragDrop(object sender, DragEventArgs e)
        {
            // Drag event coordinates are in screen space, so they are converted before
            // hit-testing.
            Point targetPoint = tvCategoriesAndAttributes.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = tvCategoriesAndAttributes.GetNodeAt(targetPoint);

            TreeNode draggedNode = (TreeNode) e.Data.GetData(typeof (TreeNode));

            // Ignores drops on empty space, on the dragged node itself, or on one of its
            // descendants.
            if (targetNode == null || draggedNode.Equals(targetNode) || ContainsNode(draggedNode, targetNode))
                return;

            // Only an editable attribute dropped on a category node gets past this check.
            if (!CheckMovePermission(draggedNode, targetNode))
                return;

            if (e.Effect == DragDropEffects.Move)
            {
                var targetCategory = (CategoryGuiModel) targetNode.Tag;
                var draggedAttribute = (AttributeGuiModel) draggedNode.Tag;

                // The name must be unique in the target category, as when renaming an attribute.
                if (_clientAttributeService.CheckNameExists(draggedAttribute.Name, targetCategory.Id))
                {
                    MessageBox.Show(
                        "Nie można przepiąć wybranego atrybutu - Nazwa atrybutu już istnieje w ramach kategorii",
                        "Przepinanie Atrybutu pomiędzy kategoriami",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The service change happens before the node moves, so the tree is only updated
                // after the service call returns.
                _clientAttributeService.ChangeCategoryId(draggedAttribute.Id, targetCategory.Id);
                

                draggedNode.Remove();
                targetNode.Nodes.Add(draggedNode);
            }
            // Opens the target category so the result is visible.
            targetNode.Expand();
        }

        /// <summary>
        /// Walks up node's ancestors. It is true when ancestor is any of them, not only the direct
        /// parent.
        /// </summary>
        private bool ContainsNode(TreeNode ancestor, TreeNode node) //check if ancestor is parent of node
        {
            // Reaching a root node (or a null node) means ancestor was not found on the path.
            if(node?.Parent == null)
                return false;

            // Example: dragging category C onto its attribute A gives ContainsNode(C, A); A.Parent
            // is C, so the result is true and the drop is ignored.
            if (node.Parent.Equals(ancestor))
                return true;

            // Recurses one level up, so the depth of the tree bounds the recursion.
            return ContainsNode(ancestor, node.Parent);
        }

        /// <summary>
        /// Allows a move only from an attribute node to a category node, and only for an editable
        /// attribute.
        /// </summary>
        private bool CheckMovePermission(TreeNode draggedNode, TreeNode targetNode)
        {
            // A root node is a category, and categories cannot be moved.
            if (draggedNode.Parent == null)
                return false;

            // Dropping on an attribute is refused; the target must be a root category node.
            if (targetNode?.Parent != null)
                return false;

            var attr = (AttributeGuiModel) draggedNode.Tag;
            if (attr == null)
                return false;

            // Non-editable attributes, shown in the non-editable colour, stay in their category.
            return attr.IsEditable;
        }

        /// <summary>
        /// Raises the selection notifications on mouse release, once the click has set
        /// SelectedNode.
        /// </summary>
        private void tvCategoriesAndAttributes_MouseUp(object sender, MouseEventArgs e)
        {
            var control = sender as TreeView;
            if (control == null || (control.Nodes.Count <= 0 || control.SelectedNode == null))
                return;

            // Notifies only when the selected node is actually selected in the tree.
            if (!control.SelectedNode.IsSelected)
                return;

            // Normal mode reports categories and attributes; Choose mode reports only attribute
            // picks.
            if (ViewMode == ViewMode.Normal)
            {
                NotifySelectionChanged(sender, control);
            }
            else if (ViewMode == ViewMode.Choose)
            {
                NotifyAttributeChoosed(sender, control);
            }
        }

        #endregion

        #region Notify Selection Changed

        /// <summary>
        /// A category selection sends its id; an attribute selection sends a one-element id array.
        /// </summary>
        private void NotifySelectionChanged(object sender, TreeView control)
        {
            if (control.SelectedNode.Parent == null)
            {
                var category = (CategoryGuiModel) control.SelectedNode.Tag;

                CategorySelectionNotifier.NotifySelectionChanged(sender, category.Id);
            }
            else
            {
                var attribute = (AttributeGuiModel) control.SelectedNode.Tag;

                // Sent as an array, so one attribute id is wrapped in a single-element array.
                AttributeSelectionNotifier.NotifySelectionChanged(sender, new int[] {attribute.Id});
            }
        }

        /// <summary>
        /// In Choose mode clicking a category does nothing; only an attribute is reported.
        /// </summary>
        private void NotifyAttributeChoosed(object sender, TreeView control)
        {
            if (control.SelectedNode.Parent == null)
                return;

            var attribute = (AttributeGuiModel) control.SelectedNode.Tag;

            AttributeSelectionNotifier.NotifyAttributeChoosed(sender, attribute.Id);
        }

        #endregion

        #region Add New Category (No Node Selected)

        /// <summary>
        /// With no nodes at all, a right click on the tree shows the category menu so that a first
        /// category can be created.
        /// </summary>
        private void tvCategoriesAndAttributes_MouseDown(object sender, MouseEventArgs e)
        {
            var control = sender as TreeView;
            if (control == null || e.Button != MouseButtons.Right)
                return;

            // Any existing node means the normal node menus are used instead.
            if (control.Nodes.Count > 0)
                return;

            if (control.GetNodeAt(e.X, e.Y) != null)
                return;

            // Only Create is usable on an empty tree; PrepareMenuItems turns the other items back
            // on for later node menus.
            CreateNewCategoryToolStripMenuItem.Enabled = true;
            ChangeCategoryNameToolStripMenuItem.Enabled = false;
            DeleteCategoryToolStripMenuItem.Enabled = false;
            CreateAttributeUnderCategoryToolStripMenuItem.Enabled = false;
            ctxCategory.Show(MousePosition);
        }

        #endregion

        #region Get Unique Name

        /// <summary>
        /// Recursively tries the next number until a name passes validation and is not used by any
        /// category.
        /// </summary>
        private string CreateCategoryName(string defaultName)
        {
            // With the counter at 0 this gives the default name followed by 1; if that exists, the
            // recursive call tries 2.
            string newName = String.Format("{0} {1}", defaultName, ++_newCategoryNameNumber);

            if( !IsValidName(newName, STR_CATEGORY) || _clientCategoryService.CheckNameExists( newName ))
                newName = CreateCategoryName(defaultName);

            return newName;
        }

        /// <summary>
        /// Like CreateCategoryName, but the name only has to be unique within the given category.
        /// </summary>
        private string CreateAttributeName(string defaultName, int? categoryId)
        {
            string newName = String.Format("{0} {1}", defaultName, ++_newAttributeNameNumber);

            if( !IsValidName(newName, STR_ATTRIBUTE) || _clientAttributeService.CheckNameExists(newName, categoryId))
                newName = CreateAttributeName(defaultName, categoryId);

            // Reset after recursion returns, so the counter is back at 0 whatever number was used.
            _newAttributeNameNumber = 0;

            return newName;
        }

        /// <summary>
        /// Runs the same three rules as the label edit; on failure it shows the message and returns
        /// false, which makes the name generators try the next number.
        /// </summary>
        private bool IsValidName( string name, string context )
        {
            RulesValidator validator = new RulesValidator();

            //'Nazwa' must be given!
            validator.AddRule(new ObjectMustContainName(name, context));

            //value cannot contain invalid characters
            validator.AddRule(new ObjectCannotContainInvalidCharacters(name, context));

            //'Nazwa' cannot be longer than 50 charters!
            validator.AddRule(new ObjectLenghtCannotBeGreaterThan(name, 50, context));

            try
            {
                validator.CheckRules("Tworzenie Nazwy ");
            }
            catch (ViewValidationRulesException e)
            {
                // The validation exception carries both the message and the caption for the box.
                MessageBox.Show(e.Message, e.ViewValidationRulesOperationNameSet, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }
        #endregion
    }
}
