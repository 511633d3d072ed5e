/*
 * Drives the attribute-and-category screens on real, shown forms. Private controls are read with
 * Field and private event handlers are invoked with Call, both by name through reflection, so
 * renaming those members breaks these tests only at run time. Pump keeps the message loop running
 * until a condition holds or ten seconds pass. Answer clicks a chosen button on each message box
 * that appears while a step runs. The tests cover rename, move and delete in the tree, restoring a
 * saved filter, the article grid's load failure, and the main form's tabs assigning and
 * unassigning attributes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Controls;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Notifiers;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Forms;
using GALBEVIA.Articles.AttributesAndCategories.GUI.Model;
using SelroTro.Zwrotnica.AttributesAndCategories;
using Xunit;
using FilterView = GALBEVIA.Articles.AttributesAndCategories.API.Filters.Filter;

namespace GALBEVIA.Tests.AttributesAndCategories
{
    /// <summary>
    /// Jobs 3 and 4 through the screens of part 013: their own event handlers, on a shown form,
    /// with the message boxes answered as a user would.
    /// </summary>
    public class ScreensTests
    {
        /// <summary>
        /// Finds an instance field of any visibility on the runtime type. A private field declared
        /// on a base class is not found; GetValue is then called on null and throws
        /// NullReferenceException.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// Invokes a non-public instance method by name, so a public handler would not be found.
        /// Exceptions thrown inside the handler arrive wrapped in TargetInvocationException.
        /// </summary>
        static void Call(object owner, string handler, params object[] args) =>
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);

        /// <summary>Runs the UI queue (the screens load on the UI scheduler) until the condition holds.</summary>
        static void Pump(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            // The 20 ms sleep keeps the loop from spinning hard. The final Assert turns a timeout
            // into a test failure, instead of letting the test carry on with a half-loaded screen.
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>Answers every message box shown while it runs with the button of that text (their captions into shown).</summary>
        static IDisposable Answer(string button, List<string> shown = null)
        {
            // A Windows Forms timer ticks on the UI thread, so it also fires inside the modal loop
            // a message box runs. Disposing the returned timer stops it.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The boxes are copied with ToList before the loop because clicking a button
                // closes the box, which changes OpenForms while it is being enumerated.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    shown?.Add(box.Text);
                    // First throws when the box has no button with the given text.
                    box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                }
            };
            timer.Start();
            return timer;
        }

        static TreeNode Node(TreeView tree, string category, string attribute = null)
        {
            // Single needs exactly one top-level node with that text, so the category names in
            // these tests must be unique in the tree.
            var node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == category);
            return attribute == null ? node : node.Nodes.Cast<TreeNode>().Single(n => n.Text == attribute);
        }

        [Fact]
        public void TreeRenamesRefusesTakenNamesMovesAndDeletesAttributes()
        {
            using (var db = new AttributesDb())
            {
                var categories = new CategoryClient();
                var attributes = new AttributeClient();
                var first = categories.CreateCategory(db.Tag + " A");
                categories.CreateCategory(db.Tag + " B");
                var gel = attributes.CreateAttribute("Żelowe", first);
                // A second Żelowe under category C is what makes the drop onto C collide further
                // down.
                attributes.CreateAttribute("Żelowe", categories.CreateCategory(db.Tag + " C"));

                var control = new UcCategoriesAndAttributesTreeView { Dock = DockStyle.Fill };
                var form = new Form { Width = 400, Height = 600 };
                form.Controls.Add(control);
                form.Show();
                var tree = Field<TreeView>(control, "tvCategoriesAndAttributes");
                Pump(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Text == db.Tag + " C"));
                // The tree fills itself once the form is shown. ReloadControlData then loads it
                // again, and the next wait checks that the reload leaves exactly the three tagged
                // categories, with no duplicates.
                control.ReloadControlData();
                Pump(() => tree.Nodes.Cast<TreeNode>().Count(n => n.Text.StartsWith(db.Tag)) == 3);
                Application.DoEvents();
                Assert.Equal(3, tree.Nodes.Cast<TreeNode>().Count(n => n.Text.StartsWith(db.Tag)));

                // The user types the new name into the tree's edit box and ends the edit.
                void Rename(TreeNode target, string name)
                {
                    // BeginEdit only opens an edit box when LabelEdit is on. The new name is typed
                    // into the single TextBox found among the tree's child controls.
                    tree.LabelEdit = true;
                    target.BeginEdit();
                    tree.Controls.OfType<TextBox>().Single().Text = name;
                    // EndEdit(false) commits the edit rather than cancelling it, which raises the
                    // tree's after-label-edit handling.
                    target.EndEdit(false);
                }
                var a = Node(tree, db.Tag + " A");
                // Renaming A to the taken name B shows a message, answered with OK. Both the
                // node's view model and the stored category keep the old name.
                using (Answer("OK"))
                    Rename(a, db.Tag + " B");
                Assert.Equal(db.Tag + " A", ((CategoryViewModel)a.Tag).Name);
                Assert.Equal(db.Tag + " A", categories.GetCategory(first).Name);
                // A free name is saved without any message box, so this step runs without Answer.
                Rename(a, db.Tag + " Akumulatory");
                Assert.Equal(db.Tag + " Akumulatory", categories.GetCategory(first).Name);

                // Dropped on a category that already has the name, the attribute stays; on B it moves.
                var node = Node(tree, db.Tag + " Akumulatory", "Żelowe");
                DragEventArgs Drop(TreeNode target)
                {
                    // DragEventArgs takes screen coordinates, so the target node's bounds are
                    // converted with PointToScreen and moved a couple of pixels inside the node.
                    var point = tree.PointToScreen(target.Bounds.Location);
                    return new DragEventArgs(new DataObject(node), 0, point.X + 2, point.Y + 2, DragDropEffects.Move, DragDropEffects.Move);
                }
                // Dropping onto C, which already has an attribute named Żelowe, shows a message,
                // and the attribute stays in its category.
                using (Answer("OK"))
                    Call(control, "tvCategoriesAndAttributes_DragDrop", tree, Drop(Node(tree, db.Tag + " C")));
                Assert.Equal(db.Tag + " Akumulatory", new AttributeCategoryClient().GetAttributeAndCategoryByAttributeId(gel).Category.Name);
                // On B the move succeeds without a message. The check below shows that the same
                // node object is re-parented under B rather than rebuilt.
                Call(control, "tvCategoriesAndAttributes_DragDrop", tree, Drop(Node(tree, db.Tag + " B")));
                Assert.Equal(db.Tag + " B", new AttributeCategoryClient().GetAttributeAndCategoryByAttributeId(gel).Category.Name);
                Assert.Same(Node(tree, db.Tag + " B"), node.Parent);
                Rename(node, "Kwasowe");
                Assert.Equal("Kwasowe", attributes.GetAttribute(gel).Name);

                // Deletion acts on the selected node and asks for confirmation, answered Yes. The
                // attribute is gone from storage and B's node has no children left.
                tree.SelectedNode = node;
                using (Answer("Yes"))
                    Call(control, "DeleteAttributeToolStripMenuItem_Click", this, EventArgs.Empty);
                Assert.Null(attributes.GetAttribute(gel));
                Assert.Empty(Node(tree, db.Tag + " B").Nodes);
                // B is now empty, and its deletion is confirmed the same way.
                tree.SelectedNode = Node(tree, db.Tag + " B");
                using (Answer("Yes"))
                    Call(control, "DeleteCategoryToolStripMenuItem_Click", this, EventArgs.Empty);
                Assert.DoesNotContain(categories.GetCategories(), c => c.Name == db.Tag + " B");
                form.Close();
            }
        }

        [Fact]
        public void FilterRestoredWithCategoryAndAttributeKeepsBoth()
        {
            using (var db = new AttributesDb())
            {
                var categories = new CategoryClient();
                var attributes = new AttributeClient();
                var category = categories.CreateCategory(db.Tag + " Akumulatory");
                var gel = attributes.CreateAttribute("Żelowe", category);
                attributes.CreateAttribute("Kwasowe", category);
                attributes.CreateAttribute("Papierowe", categories.CreateCategory(db.Tag + " Filtry"));

                var filter = new UcFilter();
                var form = new Form();
                form.Controls.Add(filter);
                form.Show();
                // Waits for both combo boxes to fill, counting every category and attribute plus
                // the placeholder entries.
                Pump(() => filter.cmbCategoryName.Items.Count > 2 && filter.cmbAttributeName.Items.Count > 3);
                FilterEventArgs raised = null;
                filter.Filter += (s, e) => raised = e;

                // The category's own attributes (placeholder and two) are listed, the saved attribute chosen among them.
                filter.SetFilterControls(new FilterView(null, null, null, category, gel, null));
                // Restoring the filter raises the Filter event. The wait also requires the
                // attribute list to have narrowed to three entries.
                Pump(() => raised != null && filter.cmbAttributeName.Items.Count == 3);
                // Pumping once more after the condition holds lets a later reset of the selection
                // show up in the assertions below.
                Application.DoEvents();
                Assert.Equal((category, gel), (raised.CategoryId.Value, raised.AttributeId.Value));
                Assert.Equal(category, filter.CategoryId);
                Assert.Equal(gel, filter.AttributeId);
                Assert.Equal(gel, filter.cmbAttributeName.SelectedValue);
                form.Close();
            }
        }

        [Fact]
        public void ArticleGridClosesItsWaitWindowAndShowsTheErrorWhenTheLoadFails()
        {
            var grid = new UcArticlesGrid { Dock = DockStyle.Fill };
            var form = new Form { Width = 600, Height = 400 };
            form.Controls.Add(grid);
            form.Show();
            // The service call fails, as with a lost connection: the grid's client is gone.
            typeof(UcArticlesGrid).GetField("_clientArticleService", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(grid, null);
            // shown collects the caption of each box Answer clicks.
            var shown = new List<string>();
            using (Answer("OK", shown))
            {
                // SetFilter is private and takes the filter and a flag. The wait ends only once
                // exactly one box has been answered and the wait cursor is off again.
                Call(grid, "SetFilter", new FilterView("CEN", null, null, null, null, null), true);
                Pump(() => shown.Count == 1 && !Application.UseWaitCursor);
            }
            // The error box's caption matches the text of the wait window. No open form still
            // holds a label with that text, so the wait window was closed.
            Assert.Equal("Pobieranie danych", shown.Single());
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Controls.OfType<Label>().Any(l => l.Text == "Pobieranie danych"));
            form.Close();
        }

        [Fact]
        public void ArticleTabsFilterAssignAndUnassignUntilTheFormCloses()
        {
            using (var db = new AttributesDb())
            {
                int cb621 = db.Article("CB621"), cb704 = db.Article("CB704"), hf204 = db.Article("HF204");
                // An inactive article with the same prefix; the not-linked grid is expected never
                // to list it.
                db.Article("CB999", active: false);
                var category = new CategoryClient().CreateCategory(db.Tag + " Akumulatory");
                var gel = new AttributeClient().CreateAttribute("Żelowe", category);
                // HF204 is already linked, so the not-linked tab lists only the two battery
                // articles.
                new ArticleToAttributeMapClient().ChangeAssignedAttribute(hf204, gel);

                var form = new FrmAttributesAndCategories();
                form.Show();
                var notLinked = Field<UcArticlesGrid>(form, "ucArticlesNotLinkedGrid");
                var linked = Field<UcArticlesGrid>(form, "ucLinkedWithAttributeGrid");
                var filter = Field<UcFilter>(form, "ucFilterArticlesNotLinked");
                var tree = Field<TreeView>(Field<UcCategoriesAndAttributesTreeView>(form, "ucCategoriesAndAttributes"), "tvCategoriesAndAttributes");
                // Grid reaches the DataGridView inside the grid control. Shown returns the sorted
                // ids of the bound rows and skips rows whose item is not an article.
                DataGridView Grid(UcArticlesGrid grid) => Field<GALBEVIA.Common.Controls.MeldanoDataGridViewExtended>(grid, "vdgvArticles").DataGrid;
                int[] Shown(UcArticlesGrid grid) => Grid(grid).Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<IArticleViewModel>().Select(a => a.ArticleId).OrderBy(i => i).ToArray();

                // The user opens the not-linked tab, picks the prefix and filters.
                var tabs = Field<TabControl>(form, "tabcArticles");
                tabs.SelectedTab = Field<TabPage>(form, "tpNotLinkerArticles");
                // The prefix list loads asynchronously, and CanFilter becomes true once a prefix
                // is chosen.
                Pump(() => filter.cmbPrefix.Items.Contains(db.Prefix));
                filter.cmbPrefix.SelectedItem = db.Prefix;
                Assert.True(filter.CanFilter);
                Field<TextBox>(filter, "tbArticleIndeks").Text = "704";
                Field<Button>(filter, "btnFilter").PerformClick();
                // The index text 704 narrows the list to one article. Clearing it brings back both
                // unlinked active articles, while the inactive and linked ones stay out.
                Pump(() => Shown(notLinked).SequenceEqual(new[] { cb704 }));
                Field<TextBox>(filter, "tbArticleIndeks").Text = "";
                Field<Button>(filter, "btnFilter").PerformClick();
                Pump(() => Shown(notLinked).Length == 2);
                Assert.Equal(new[] { cb621, cb704 }, Shown(notLinked));

                // Only a selection made in a tree filters the linked tab; any other sender renames it.
                CategorySelectionChangedNotifier.NotifySelectionChanged(this, category);
                // The tab title puts the category name between parentheses, with single spaces
                // inside.
                Assert.Equal("Artykuły Przypisane ( " + db.Tag + " Akumulatory )", Field<TabPage>(form, "tpLinkedWithAttribute").Text);
                Assert.Null(linked.Filter);

                // The attribute chosen in the tree is assigned to both selected rows.
                AttributeSelectionChangedNotifier.NotifySelectionChanged(tree, new[] { gel });
                // Choosing Żelowe in the tree filters the linked grid by attribute; so far only
                // HF204 is linked.
                Pump(() => Shown(linked).Length == 1);
                Grid(notLinked).SelectAll();
                // With all rows selected, the multi-select item links both to the attribute chosen
                // in the tree, and the not-linked grid refreshes to empty.
                Call(notLinked, "ctsMenuItemAssignArticleToAttributeMultiSelect_Click", this, EventArgs.Empty);
                Assert.Equal("Żelowe", db.LinkOf(cb621));
                Assert.Equal("Żelowe", db.LinkOf(cb704));
                Pump(() => Shown(notLinked).Length == 0);

                // Sending the selection again reloads the linked grid, which now shows the two new
                // links as well as HF204.
                AttributeSelectionChangedNotifier.NotifySelectionChanged(tree, new[] { gel });
                Pump(() => Shown(linked).Length == 3);
                Grid(linked).ClearSelection();
                // Exactly one row is selected, so the unassign, confirmed with Yes, removes only
                // CB704's link.
                Grid(linked).Rows.Cast<DataGridViewRow>().Single(r => ((IArticleViewModel)r.DataBoundItem).ArticleId == cb704).Selected = true;
                using (Answer("Yes"))
                    Call(linked, "ctsMenuItemDeleteAttributeAssigment_Click", this, EventArgs.Empty);
                Assert.Null(db.LinkOf(cb704));
                Pump(() => Shown(linked).Length == 2);

                // Once closed, the form no longer follows the tree's selection.
                form.Close();
                // After Close, a category selection from the tree leaves the linked grid's filter
                // as it was: the attribute is still set and there is no category.
                CategorySelectionChangedNotifier.NotifySelectionChanged(tree, category);
                Application.DoEvents();
                Assert.Equal(gel, linked.Filter.AttributeId);
                Assert.Null(linked.Filter.CategoryId);
            }
        }
    }
}
