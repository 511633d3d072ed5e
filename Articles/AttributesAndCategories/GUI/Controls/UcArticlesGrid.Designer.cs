namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Controls
{
	partial class UcArticlesGrid
	{
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vdgvArticles = new GALBEVIA.Common.Controls.MeldanoDataGridViewExtended();
			this.colArtId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colArtName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colArtPrefixIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colCategoryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colAttributeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cmsArticleMapOperations = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctsMenuItemAssignArticleToAttribute = new System.Windows.Forms.ToolStripMenuItem();
			this.ctsMenuItemDeleteAttributeAssigment = new System.Windows.Forms.ToolStripMenuItem();
			this.ctsMenuItemAssignArticleToAttributeMultiSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.ctsMenuItemDeleteAttributeAssigmentMultiSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsArticleMapOperations.SuspendLayout();
			this.SuspendLayout();
			// 
			// vdgvArticles
			// 
			this.vdgvArticles.AllowUserToOrderColumns = false;
			this.vdgvArticles.AutoGenerateColumns = true;
			this.vdgvArticles.AutoScroll = true;
			this.vdgvArticles.AutoSize = true;
			this.vdgvArticles.CaseSensitiveEnable = false;
			this.vdgvArticles.CaseSensitiveVisible = false;
			this.vdgvArticles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colArtId,
            this.colArtName,
            this.colArtPrefixIndex,
            this.colCategoryName,
            this.colAttributeName});
			this.vdgvArticles.Delay = 250;
			this.vdgvArticles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vdgvArticles.EnableFilteringAndSorting = false;
			this.vdgvArticles.EnableSearch = false;
			this.vdgvArticles.FromBeginEnable = false;
			this.vdgvArticles.FromBeginVisible = false;
			this.vdgvArticles.Location = new System.Drawing.Point(0, 0);
			this.vdgvArticles.Name = "vdgvArticles";
			this.vdgvArticles.Padding = new System.Windows.Forms.Padding(2);
			this.vdgvArticles.ShowFilter = false;
			this.vdgvArticles.ShowSearchToolStrip = false;
			this.vdgvArticles.Size = new System.Drawing.Size(150, 100);
			this.vdgvArticles.TabIndex = 0;
			this.vdgvArticles.TextChangedCompleteDelay = System.TimeSpan.Parse("00:00:00.1000000");
			this.vdgvArticles.WholeWordEnable = false;
			this.vdgvArticles.WholeWordVisible = false;
			// 
			// colArtId
			// 
			this.colArtId.DataPropertyName = "ArticleId";
			this.colArtId.FillWeight = 15F;
			this.colArtId.HeaderText = "art_id";
			this.colArtId.MinimumWidth = 22;
			this.colArtId.Name = "colArtId";
			this.colArtId.ReadOnly = true;
			this.colArtId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.colArtId.DisplayIndex = 0;
			// 
			// colArtPrefixIndex
			// 
			this.colArtPrefixIndex.DataPropertyName = "PrefiksIndeks";
			this.colArtPrefixIndex.FillWeight = 20F;
			this.colArtPrefixIndex.HeaderText = "Prefiks Indeks";
			this.colArtPrefixIndex.MinimumWidth = 22;
			this.colArtPrefixIndex.Name = "colArtPrefixIndex";
			this.colArtPrefixIndex.ReadOnly = true;
			this.colArtPrefixIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.colArtPrefixIndex.DisplayIndex = 1;
			// 
			// colArtName
			// 
			this.colArtName.DataPropertyName = "Name";
			this.colArtName.FillWeight = 65F;
			this.colArtName.HeaderText = "Nazwa";
			this.colArtName.MinimumWidth = 22;
			this.colArtName.Name = "colArtName";
			this.colArtName.ReadOnly = true;
			this.colArtName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.colArtName.DisplayIndex = 2;
			// 
			// colCategoryName
			// 
			this.colCategoryName.DataPropertyName = "CategoryName";
			this.colCategoryName.FillWeight = 20F;
			this.colCategoryName.HeaderText = "Kategoria";
			this.colCategoryName.MinimumWidth = 22;
			this.colCategoryName.Name = "colCategoryName";
			this.colCategoryName.ReadOnly = true;
			this.colCategoryName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.colCategoryName.DisplayIndex = 3;
			// 
			// colAttributeName
			// 
			this.colAttributeName.DataPropertyName = "AttributeName";
			this.colAttributeName.FillWeight = 20F;
			this.colAttributeName.HeaderText = "Atrybut";
			this.colAttributeName.MinimumWidth = 22;
			this.colAttributeName.Name = "colAttributeName";
			this.colAttributeName.ReadOnly = true;
			this.colAttributeName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.colAttributeName.DisplayIndex = 4;
			// 
			// cmsArticleMapOperations
			// 
			this.cmsArticleMapOperations.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctsMenuItemAssignArticleToAttribute,
            this.ctsMenuItemDeleteAttributeAssigment,
            this.ctsMenuItemAssignArticleToAttributeMultiSelect,
            this.ctsMenuItemDeleteAttributeAssigmentMultiSelect});
			this.cmsArticleMapOperations.Name = "cmsArticleMapOperations";
			this.cmsArticleMapOperations.Size = new System.Drawing.Size(218, 92);
			// 
			// ctsMenuItemAssignArticleToAttribute
			// 
			this.ctsMenuItemAssignArticleToAttribute.Name = "ctsMenuItemAssignArticleToAttribute";
			this.ctsMenuItemAssignArticleToAttribute.Size = new System.Drawing.Size(217, 22);
			this.ctsMenuItemAssignArticleToAttribute.Text = "Przypisz Atrybut";
			this.ctsMenuItemAssignArticleToAttribute.Click += new System.EventHandler(this.ctsMenuItemAssignArticleToAttribute_Click);
			// 
			// ctsMenuItemDeleteAttributeAssigment
			// 
			this.ctsMenuItemDeleteAttributeAssigment.Name = "ctsMenuItemDeleteAttributeAssigment";
			this.ctsMenuItemDeleteAttributeAssigment.Size = new System.Drawing.Size(217, 22);
			this.ctsMenuItemDeleteAttributeAssigment.Text = "Usuń Atrybut";
			this.ctsMenuItemDeleteAttributeAssigment.Click += new System.EventHandler(this.ctsMenuItemDeleteAttributeAssigment_Click);
			// 
			// ctsMenuItemAssignArticleToAttributeMultiSelect
			// 
			this.ctsMenuItemAssignArticleToAttributeMultiSelect.Name = "ctsMenuItemAssignArticleToAttributeMultiSelect";
			this.ctsMenuItemAssignArticleToAttributeMultiSelect.Size = new System.Drawing.Size(217, 22);
			this.ctsMenuItemAssignArticleToAttributeMultiSelect.Text = "Przypisz Artybut (Wybrane)";
			this.ctsMenuItemAssignArticleToAttributeMultiSelect.Click += new System.EventHandler(this.ctsMenuItemAssignArticleToAttributeMultiSelect_Click);
			// 
			// ctsMenuItemDeleteAttributeAssigmentMultiSelect
			// 
			this.ctsMenuItemDeleteAttributeAssigmentMultiSelect.Name = "ctsMenuItemDeleteAttributeAssigmentMultiSelect";
			this.ctsMenuItemDeleteAttributeAssigmentMultiSelect.Size = new System.Drawing.Size(217, 22);
			this.ctsMenuItemDeleteAttributeAssigmentMultiSelect.Text = "Usuń Atrybut (Wybrane)";
			this.ctsMenuItemDeleteAttributeAssigmentMultiSelect.Click += new System.EventHandler(this.ctsMenuItemDeleteAttributeAssigmentMultiSelect_Click);
			// 
			// UcArticlesGrid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.vdgvArticles);
			this.Name = "UcArticlesGrid";
			this.Size = new System.Drawing.Size(150, 100);
			this.Load += new System.EventHandler(this.UcArticlesGrid_Load);
			this.cmsArticleMapOperations.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private GALBEVIA.Common.Controls.MeldanoDataGridViewExtended vdgvArticles;
		private System.Windows.Forms.DataGridViewTextBoxColumn colArtId;
		private System.Windows.Forms.DataGridViewTextBoxColumn colArtName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colArtPrefixIndex;
		private System.Windows.Forms.DataGridViewTextBoxColumn colAttributeName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colCategoryName;
		private System.Windows.Forms.ContextMenuStrip cmsArticleMapOperations;
		private System.Windows.Forms.ToolStripMenuItem ctsMenuItemAssignArticleToAttribute;
		private System.Windows.Forms.ToolStripMenuItem ctsMenuItemDeleteAttributeAssigment;
		private System.Windows.Forms.ToolStripMenuItem ctsMenuItemAssignArticleToAttributeMultiSelect;
		private System.Windows.Forms.ToolStripMenuItem ctsMenuItemDeleteAttributeAssigmentMultiSelect;
	}
}
