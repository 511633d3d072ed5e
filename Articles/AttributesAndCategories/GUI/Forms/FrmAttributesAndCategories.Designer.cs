namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Forms
{
    partial class FrmAttributesAndCategories
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.meldanoSplitContainerDotted1 = new GALBEVIA.Common.Controls.MeldanoSplitContainerDotted();
            this.gbCategoriesAndAttributes = new System.Windows.Forms.GroupBox();
            this.ucCategoriesAndAttributes = new GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.UcCategoriesAndAttributesTreeView();
            this.tabcArticles = new System.Windows.Forms.TabControl();
            this.tpLinkedWithAttribute = new System.Windows.Forms.TabPage();
            this.pnlLinkedWithAttribute = new System.Windows.Forms.Panel();
            this.ucLinkedWithAttributeGrid = new GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.UcArticlesGrid();
            this.pnlLinkedWithAttributeFillter = new System.Windows.Forms.Panel();
            this.ucFilterLinkedArticles = new GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.UcFilter();
            this.tpNotLinkerArticles = new System.Windows.Forms.TabPage();
            this.pnlArticlesNotLinked = new System.Windows.Forms.Panel();
            this.ucArticlesNotLinkedGrid = new GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.UcArticlesGrid();
            this.pnlArticlesNotLinkedFilter = new System.Windows.Forms.Panel();
            this.ucFilterArticlesNotLinked = new GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.UcFilter();
            this.tpAllArticles = new System.Windows.Forms.TabPage();
            this.pnlAllArticles = new System.Windows.Forms.Panel();
            this.ucAllArticlesGrid = new GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.UcArticlesGrid();
            this.pnlFilters = new System.Windows.Forms.Panel();
            this.ucFilterAllArticles = new GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.UcFilter();
            ((System.ComponentModel.ISupportInitialize)(this.meldanoSplitContainerDotted1)).BeginInit();
            this.meldanoSplitContainerDotted1.Panel1.SuspendLayout();
            this.meldanoSplitContainerDotted1.Panel2.SuspendLayout();
            this.meldanoSplitContainerDotted1.SuspendLayout();
            this.gbCategoriesAndAttributes.SuspendLayout();
            this.tabcArticles.SuspendLayout();
            this.tpLinkedWithAttribute.SuspendLayout();
            this.pnlLinkedWithAttribute.SuspendLayout();
            this.pnlLinkedWithAttributeFillter.SuspendLayout();
            this.tpNotLinkerArticles.SuspendLayout();
            this.pnlArticlesNotLinked.SuspendLayout();
            this.pnlArticlesNotLinkedFilter.SuspendLayout();
            this.tpAllArticles.SuspendLayout();
            this.pnlAllArticles.SuspendLayout();
            this.pnlFilters.SuspendLayout();
            this.SuspendLayout();
            // 
            // meldanoSplitContainerDotted1
            // 
            this.meldanoSplitContainerDotted1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.meldanoSplitContainerDotted1.DotDiameter = 7;
            this.meldanoSplitContainerDotted1.DotsDistance = 14;
            this.meldanoSplitContainerDotted1.Location = new System.Drawing.Point(0, 0);
            this.meldanoSplitContainerDotted1.Name = "meldanoSplitContainerDotted1";
            // 
            // meldanoSplitContainerDotted1.Panel1
            // 
            this.meldanoSplitContainerDotted1.Panel1.Controls.Add(this.gbCategoriesAndAttributes);
            // 
            // meldanoSplitContainerDotted1.Panel2
            // 
            this.meldanoSplitContainerDotted1.Panel2.Controls.Add(this.tabcArticles);
            this.meldanoSplitContainerDotted1.Size = new System.Drawing.Size(985, 576);
            this.meldanoSplitContainerDotted1.SplitterDistance = 215;
            this.meldanoSplitContainerDotted1.SplitterWidth = 10;
            this.meldanoSplitContainerDotted1.TabIndex = 2;
            // 
            // gbCategoriesAndAttributes
            // 
            this.gbCategoriesAndAttributes.Controls.Add(this.ucCategoriesAndAttributes);
            this.gbCategoriesAndAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbCategoriesAndAttributes.Location = new System.Drawing.Point(0, 0);
            this.gbCategoriesAndAttributes.Name = "gbCategoriesAndAttributes";
            this.gbCategoriesAndAttributes.Size = new System.Drawing.Size(215, 576);
            this.gbCategoriesAndAttributes.TabIndex = 2;
            this.gbCategoriesAndAttributes.TabStop = false;
            this.gbCategoriesAndAttributes.Text = "Kategorie i Atrybuty";
            // 
            // ucCategoriesAndAttributes
            // 
            this.ucCategoriesAndAttributes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucCategoriesAndAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucCategoriesAndAttributes.Location = new System.Drawing.Point(3, 16);
            this.ucCategoriesAndAttributes.Name = "ucCategoriesAndAttributes";
            this.ucCategoriesAndAttributes.Size = new System.Drawing.Size(209, 557);
            this.ucCategoriesAndAttributes.TabIndex = 0;
            this.ucCategoriesAndAttributes.ViewMode = GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.ViewMode.Normal;
            // 
            // tabcArticles
            // 
            this.tabcArticles.Controls.Add(this.tpLinkedWithAttribute);
            this.tabcArticles.Controls.Add(this.tpNotLinkerArticles);
            this.tabcArticles.Controls.Add(this.tpAllArticles);
            this.tabcArticles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabcArticles.Location = new System.Drawing.Point(0, 0);
            this.tabcArticles.Name = "tabcArticles";
            this.tabcArticles.SelectedIndex = 0;
            this.tabcArticles.Size = new System.Drawing.Size(760, 576);
            this.tabcArticles.TabIndex = 0;
            this.tabcArticles.SelectedIndexChanged += new System.EventHandler(this.tabcArticles_SelectedIndexChanged);
            // 
            // tpLinkedWithAttribute
            // 
            this.tpLinkedWithAttribute.Controls.Add(this.pnlLinkedWithAttribute);
            this.tpLinkedWithAttribute.Controls.Add(this.pnlLinkedWithAttributeFillter);
            this.tpLinkedWithAttribute.Location = new System.Drawing.Point(4, 22);
            this.tpLinkedWithAttribute.Name = "tpLinkedWithAttribute";
            this.tpLinkedWithAttribute.Padding = new System.Windows.Forms.Padding(3);
            this.tpLinkedWithAttribute.Size = new System.Drawing.Size(752, 550);
            this.tpLinkedWithAttribute.TabIndex = 1;
            this.tpLinkedWithAttribute.Text = "Artykuły przypisane";
            this.tpLinkedWithAttribute.UseVisualStyleBackColor = true;
            // 
            // pnlLinkedWithAttribute
            // 
            this.pnlLinkedWithAttribute.Controls.Add(this.ucLinkedWithAttributeGrid);
            this.pnlLinkedWithAttribute.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLinkedWithAttribute.Location = new System.Drawing.Point(3, 84);
            this.pnlLinkedWithAttribute.Name = "pnlLinkedWithAttribute";
            this.pnlLinkedWithAttribute.Size = new System.Drawing.Size(746, 463);
            this.pnlLinkedWithAttribute.TabIndex = 1;
            // 
            // ucLinkedWithAttributeGrid
            // 
            this.ucLinkedWithAttributeGrid.ArticleMode = GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.ArticleMode.NotSet;
            this.ucLinkedWithAttributeGrid.AutoSize = true;
            this.ucLinkedWithAttributeGrid.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucLinkedWithAttributeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucLinkedWithAttributeGrid.Location = new System.Drawing.Point(0, 0);
            this.ucLinkedWithAttributeGrid.Name = "ucLinkedWithAttributeGrid";
            this.ucLinkedWithAttributeGrid.Size = new System.Drawing.Size(746, 463);
            this.ucLinkedWithAttributeGrid.TabIndex = 0;
            // 
            // pnlLinkedWithAttributeFillter
            // 
            this.pnlLinkedWithAttributeFillter.Controls.Add(this.ucFilterLinkedArticles);
            this.pnlLinkedWithAttributeFillter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLinkedWithAttributeFillter.Location = new System.Drawing.Point(3, 3);
            this.pnlLinkedWithAttributeFillter.Name = "pnlLinkedWithAttributeFillter";
            this.pnlLinkedWithAttributeFillter.Size = new System.Drawing.Size(746, 81);
            this.pnlLinkedWithAttributeFillter.TabIndex = 2;
            // 
            // ucFilterLinkedArticles
            // 
            this.ucFilterLinkedArticles.AutoSize = true;
            this.ucFilterLinkedArticles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFilterLinkedArticles.Location = new System.Drawing.Point(0, 0);
            this.ucFilterLinkedArticles.MinimumSize = new System.Drawing.Size(528, 76);
            this.ucFilterLinkedArticles.Name = "ucFilterLinkedArticles";
            this.ucFilterLinkedArticles.Size = new System.Drawing.Size(746, 81);
            this.ucFilterLinkedArticles.TabIndex = 0;
            this.ucFilterLinkedArticles.Filter += new System.EventHandler<GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args.FilterEventArgs>(this.ucFilterLinkedArticles_Filter);
            // 
            // tpNotLinkerArticles
            // 
            this.tpNotLinkerArticles.Controls.Add(this.pnlArticlesNotLinked);
            this.tpNotLinkerArticles.Controls.Add(this.pnlArticlesNotLinkedFilter);
            this.tpNotLinkerArticles.Location = new System.Drawing.Point(4, 22);
            this.tpNotLinkerArticles.Name = "tpNotLinkerArticles";
            this.tpNotLinkerArticles.Padding = new System.Windows.Forms.Padding(3);
            this.tpNotLinkerArticles.Size = new System.Drawing.Size(752, 550);
            this.tpNotLinkerArticles.TabIndex = 2;
            this.tpNotLinkerArticles.Text = "Artykuły nieprzypisane";
            this.tpNotLinkerArticles.UseVisualStyleBackColor = true;
            // 
            // pnlArticlesNotLinked
            // 
            this.pnlArticlesNotLinked.Controls.Add(this.ucArticlesNotLinkedGrid);
            this.pnlArticlesNotLinked.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlArticlesNotLinked.Location = new System.Drawing.Point(3, 83);
            this.pnlArticlesNotLinked.Name = "pnlArticlesNotLinked";
            this.pnlArticlesNotLinked.Size = new System.Drawing.Size(746, 464);
            this.pnlArticlesNotLinked.TabIndex = 1;
            // 
            // ucArticlesNotLinkedGrid
            // 
            this.ucArticlesNotLinkedGrid.ArticleMode = GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.ArticleMode.NotSet;
            this.ucArticlesNotLinkedGrid.AutoSize = true;
            this.ucArticlesNotLinkedGrid.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucArticlesNotLinkedGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucArticlesNotLinkedGrid.Location = new System.Drawing.Point(0, 0);
            this.ucArticlesNotLinkedGrid.Name = "ucArticlesNotLinkedGrid";
            this.ucArticlesNotLinkedGrid.Size = new System.Drawing.Size(746, 464);
            this.ucArticlesNotLinkedGrid.TabIndex = 0;
            // 
            // pnlArticlesNotLinkedFilter
            // 
            this.pnlArticlesNotLinkedFilter.Controls.Add(this.ucFilterArticlesNotLinked);
            this.pnlArticlesNotLinkedFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlArticlesNotLinkedFilter.Location = new System.Drawing.Point(3, 3);
            this.pnlArticlesNotLinkedFilter.MinimumSize = new System.Drawing.Size(0, 32);
            this.pnlArticlesNotLinkedFilter.Name = "pnlArticlesNotLinkedFilter";
            this.pnlArticlesNotLinkedFilter.Size = new System.Drawing.Size(746, 80);
            this.pnlArticlesNotLinkedFilter.TabIndex = 2;
            // 
            // ucFilterArticlesNotLinked
            // 
            this.ucFilterArticlesNotLinked.AutoSize = true;
            this.ucFilterArticlesNotLinked.Location = new System.Drawing.Point(3, 3);
            this.ucFilterArticlesNotLinked.MinimumSize = new System.Drawing.Size(528, 76);
            this.ucFilterArticlesNotLinked.Name = "ucFilterArticlesNotLinked";
            this.ucFilterArticlesNotLinked.Size = new System.Drawing.Size(746, 76);
            this.ucFilterArticlesNotLinked.TabIndex = 2;
            this.ucFilterArticlesNotLinked.Filter += new System.EventHandler<GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args.FilterEventArgs>(this.ucFilterArticlesNotLinked_Filter);
            // 
            // tpAllArticles
            // 
            this.tpAllArticles.Controls.Add(this.pnlAllArticles);
            this.tpAllArticles.Controls.Add(this.pnlFilters);
            this.tpAllArticles.Location = new System.Drawing.Point(4, 22);
            this.tpAllArticles.Name = "tpAllArticles";
            this.tpAllArticles.Padding = new System.Windows.Forms.Padding(3);
            this.tpAllArticles.Size = new System.Drawing.Size(752, 550);
            this.tpAllArticles.TabIndex = 0;
            this.tpAllArticles.Text = "Wszystkie artykuły";
            this.tpAllArticles.UseVisualStyleBackColor = true;
            // 
            // pnlAllArticles
            // 
            this.pnlAllArticles.Controls.Add(this.ucAllArticlesGrid);
            this.pnlAllArticles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAllArticles.Location = new System.Drawing.Point(3, 82);
            this.pnlAllArticles.Name = "pnlAllArticles";
            this.pnlAllArticles.Size = new System.Drawing.Size(746, 465);
            this.pnlAllArticles.TabIndex = 2;
            // 
            // ucAllArticlesGrid
            // 
            this.ucAllArticlesGrid.ArticleMode = GALBEVIA.Articles.AttributesAndCategories.GUI.Controls.ArticleMode.NotSet;
            this.ucAllArticlesGrid.AutoSize = true;
            this.ucAllArticlesGrid.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucAllArticlesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucAllArticlesGrid.Location = new System.Drawing.Point(0, 0);
            this.ucAllArticlesGrid.Name = "ucAllArticlesGrid";
            this.ucAllArticlesGrid.Size = new System.Drawing.Size(746, 465);
            this.ucAllArticlesGrid.TabIndex = 0;
            // 
            // pnlFilters
            // 
            this.pnlFilters.Controls.Add(this.ucFilterAllArticles);
            this.pnlFilters.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilters.Location = new System.Drawing.Point(3, 3);
            this.pnlFilters.Name = "pnlFilters";
            this.pnlFilters.Size = new System.Drawing.Size(746, 79);
            this.pnlFilters.TabIndex = 1;
            // 
            // ucFilterAllArticles
            // 
            this.ucFilterAllArticles.AutoSize = true;
            this.ucFilterAllArticles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucFilterAllArticles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFilterAllArticles.Location = new System.Drawing.Point(0, 0);
            this.ucFilterAllArticles.MinimumSize = new System.Drawing.Size(528, 76);
            this.ucFilterAllArticles.Name = "ucFilterAllArticles";
            this.ucFilterAllArticles.Size = new System.Drawing.Size(746, 79);
            this.ucFilterAllArticles.TabIndex = 0;
            this.ucFilterAllArticles.Filter += new System.EventHandler<GALBEVIA.Articles.AttributesAndCategories.GUI.Events.Args.FilterEventArgs>(this.ucFilterAllArticles_Filter);
            // 
            // FrmAttributesAndCategories
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(985, 576);
            this.Controls.Add(this.meldanoSplitContainerDotted1);
            this.Name = "FrmAttributesAndCategories";
            this.Text = "Atrybuty i Kategorie Artykułów";
            this.Load += new System.EventHandler(this.FrmAttributesAndCategories_Load);
            this.meldanoSplitContainerDotted1.Panel1.ResumeLayout(false);
            this.meldanoSplitContainerDotted1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.meldanoSplitContainerDotted1)).EndInit();
            this.meldanoSplitContainerDotted1.ResumeLayout(false);
            this.gbCategoriesAndAttributes.ResumeLayout(false);
            this.tabcArticles.ResumeLayout(false);
            this.tpLinkedWithAttribute.ResumeLayout(false);
            this.pnlLinkedWithAttribute.ResumeLayout(false);
            this.pnlLinkedWithAttribute.PerformLayout();
            this.pnlLinkedWithAttributeFillter.ResumeLayout(false);
            this.pnlLinkedWithAttributeFillter.PerformLayout();
            this.tpNotLinkerArticles.ResumeLayout(false);
            this.pnlArticlesNotLinked.ResumeLayout(false);
            this.pnlArticlesNotLinked.PerformLayout();
            this.pnlArticlesNotLinkedFilter.ResumeLayout(false);
            this.pnlArticlesNotLinkedFilter.PerformLayout();
            this.tpAllArticles.ResumeLayout(false);
            this.pnlAllArticles.ResumeLayout(false);
            this.pnlAllArticles.PerformLayout();
            this.pnlFilters.ResumeLayout(false);
            this.pnlFilters.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbCategoriesAndAttributes;
        private Controls.UcCategoriesAndAttributesTreeView ucCategoriesAndAttributes;
        private System.Windows.Forms.TabControl tabcArticles;
        private System.Windows.Forms.TabPage tpLinkedWithAttribute;
        private System.Windows.Forms.TabPage tpNotLinkerArticles;
        private System.Windows.Forms.TabPage tpAllArticles;
        private Controls.UcArticlesGrid ucAllArticlesGrid;
        private Controls.UcArticlesGrid ucLinkedWithAttributeGrid;
        private Controls.UcArticlesGrid ucArticlesNotLinkedGrid;
        private System.Windows.Forms.Panel pnlArticlesNotLinked;
        private System.Windows.Forms.Panel pnlArticlesNotLinkedFilter;
        private System.Windows.Forms.Panel pnlAllArticles;
        private System.Windows.Forms.Panel pnlFilters;
        private Controls.UcFilter ucFilterAllArticles;
        private System.Windows.Forms.Panel pnlLinkedWithAttribute;
        private System.Windows.Forms.Panel pnlLinkedWithAttributeFillter;
        private Controls.UcFilter ucFilterLinkedArticles;
        private Controls.UcFilter ucFilterArticlesNotLinked;
        private GALBEVIA.Common.Controls.MeldanoSplitContainerDotted meldanoSplitContainerDotted1;
    }
}
