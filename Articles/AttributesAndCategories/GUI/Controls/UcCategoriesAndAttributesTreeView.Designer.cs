namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Controls
{
    partial class UcCategoriesAndAttributesTreeView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tvCategoriesAndAttributes = new System.Windows.Forms.TreeView();
            this.ctxCategory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CreateNewCategoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangeCategoryNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteCategoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CreateAttributeUnderCategoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxAttribute = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CreateAttributeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangeAttributeNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteAttributeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxCategory.SuspendLayout();
            this.ctxAttribute.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvCategoriesAndAttributes
            // 
            this.tvCategoriesAndAttributes.AllowDrop = true;
            this.tvCategoriesAndAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCategoriesAndAttributes.HideSelection = false;
            this.tvCategoriesAndAttributes.Location = new System.Drawing.Point(0, 0);
            this.tvCategoriesAndAttributes.Name = "tvCategoriesAndAttributes";
            this.tvCategoriesAndAttributes.Size = new System.Drawing.Size(152, 142);
            this.tvCategoriesAndAttributes.TabIndex = 0;
            this.tvCategoriesAndAttributes.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvCategoriesAndAttributes_BeforeLabelEdit);
            this.tvCategoriesAndAttributes.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvCategoriesAndAttributes_AfterLabelEdit);
            this.tvCategoriesAndAttributes.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvCategoriesAndAttributes_ItemDrag);
            this.tvCategoriesAndAttributes.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvCategoriesAndAttributes_NodeMouseClick);
            this.tvCategoriesAndAttributes.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvCategoriesAndAttributes_DragDrop);
            this.tvCategoriesAndAttributes.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvCategoriesAndAttributes_DragEnter);
            this.tvCategoriesAndAttributes.DragOver += new System.Windows.Forms.DragEventHandler(this.tvCategoriesAndAttributes_DragOver);
            this.tvCategoriesAndAttributes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvCategoriesAndAttributes_MouseDown);
            this.tvCategoriesAndAttributes.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvCategoriesAndAttributes_MouseUp);
            // 
            // ctxCategory
            // 
            this.ctxCategory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CreateNewCategoryToolStripMenuItem,
            this.ChangeCategoryNameToolStripMenuItem,
            this.DeleteCategoryToolStripMenuItem,
            this.CreateAttributeUnderCategoryToolStripMenuItem});
            this.ctxCategory.Name = "ctxCategory";
            this.ctxCategory.Size = new System.Drawing.Size(159, 92);
            // 
            // CreateNewCategoryToolStripMenuItem
            // 
            this.CreateNewCategoryToolStripMenuItem.Name = "CreateNewCategoryToolStripMenuItem";
            this.CreateNewCategoryToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.CreateNewCategoryToolStripMenuItem.Text = "Dodaj Kategorię";
            this.CreateNewCategoryToolStripMenuItem.Click += new System.EventHandler(this.CreateNewCategoryToolStripMenuItem_Click);
            // 
            // ChangeCategoryNameToolStripMenuItem
            // 
            this.ChangeCategoryNameToolStripMenuItem.Name = "ChangeCategoryNameToolStripMenuItem";
            this.ChangeCategoryNameToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.ChangeCategoryNameToolStripMenuItem.Text = "Zmień Nazwę";
            this.ChangeCategoryNameToolStripMenuItem.Click += new System.EventHandler(this.ChangeCategoryNameToolStripMenuItem_Click);
            // 
            // DeleteCategoryToolStripMenuItem
            // 
            this.DeleteCategoryToolStripMenuItem.Name = "DeleteCategoryToolStripMenuItem";
            this.DeleteCategoryToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.DeleteCategoryToolStripMenuItem.Text = "Usuń Kategorię";
            this.DeleteCategoryToolStripMenuItem.Click += new System.EventHandler(this.DeleteCategoryToolStripMenuItem_Click);
            // 
            // CreateAttributeUnderCategoryToolStripMenuItem
            // 
            this.CreateAttributeUnderCategoryToolStripMenuItem.Name = "CreateAttributeUnderCategoryToolStripMenuItem";
            this.CreateAttributeUnderCategoryToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.CreateAttributeUnderCategoryToolStripMenuItem.Text = "Dodaj Atrybut";
            this.CreateAttributeUnderCategoryToolStripMenuItem.Click += new System.EventHandler(this.CreateAttributeUnderCategoryToolStripMenuItem_Click);
            // 
            // ctxAttribute
            // 
            this.ctxAttribute.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CreateAttributeToolStripMenuItem,
            this.ChangeAttributeNameToolStripMenuItem,
            this.DeleteAttributeToolStripMenuItem});
            this.ctxAttribute.Name = "ctxAttribute";
            this.ctxAttribute.Size = new System.Drawing.Size(149, 70);
            // 
            // CreateAttributeToolStripMenuItem
            // 
            this.CreateAttributeToolStripMenuItem.Name = "CreateAttributeToolStripMenuItem";
            this.CreateAttributeToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.CreateAttributeToolStripMenuItem.Text = "Dodaj Atrybut";
            this.CreateAttributeToolStripMenuItem.Click += new System.EventHandler(this.CreateNewAttributeToolStripMenuItem_Click);
            // 
            // ChangeAttributeNameToolStripMenuItem
            // 
            this.ChangeAttributeNameToolStripMenuItem.Name = "ChangeAttributeNameToolStripMenuItem";
            this.ChangeAttributeNameToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.ChangeAttributeNameToolStripMenuItem.Text = "Zmień Nazwę";
            this.ChangeAttributeNameToolStripMenuItem.Click += new System.EventHandler(this.ChangeAttributeNameToolStripMenuItem_Click);
            // 
            // DeleteAttributeToolStripMenuItem
            // 
            this.DeleteAttributeToolStripMenuItem.Name = "DeleteAttributeToolStripMenuItem";
            this.DeleteAttributeToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.DeleteAttributeToolStripMenuItem.Text = "Usuń Atrybut";
            this.DeleteAttributeToolStripMenuItem.Click += new System.EventHandler(this.DeleteAttributeToolStripMenuItem_Click);
            // 
            // UcCategoriesAndAttributesTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tvCategoriesAndAttributes);
            this.Name = "UcCategoriesAndAttributesTreeView";
            this.Size = new System.Drawing.Size(152, 142);
            this.Load += new System.EventHandler(this.ucCategoriesAndAttributesTreeView_Load);
            this.ctxCategory.ResumeLayout(false);
            this.ctxAttribute.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TreeView tvCategoriesAndAttributes;
        private System.Windows.Forms.ContextMenuStrip ctxCategory;
        private System.Windows.Forms.ContextMenuStrip ctxAttribute;
        private System.Windows.Forms.ToolStripMenuItem CreateNewCategoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChangeCategoryNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteCategoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CreateAttributeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ChangeAttributeNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteAttributeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CreateAttributeUnderCategoryToolStripMenuItem;
    }
}
