namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Controls
{
    partial class UcFilter
    {
        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbPrefix = new System.Windows.Forms.ComboBox();
            this.cmbCategoryName = new System.Windows.Forms.ComboBox();
            this.lblIndex = new System.Windows.Forms.Label();
            this.tbArticleIndeks = new System.Windows.Forms.TextBox();
            this.cmbAttributeName = new System.Windows.Forms.ComboBox();
            this.lblArticleName = new System.Windows.Forms.Label();
            this.tbArticleName = new System.Windows.Forms.TextBox();
            this.btnFilter = new System.Windows.Forms.Button();
            this.btnCleanFilter = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmbPrefix
            // 
            this.cmbPrefix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrefix.FormattingEnabled = true;
            this.cmbPrefix.Location = new System.Drawing.Point(3, 52);
            this.cmbPrefix.Name = "cmbPrefix";
            this.cmbPrefix.Size = new System.Drawing.Size(83, 21);
            this.cmbPrefix.TabIndex = 0;
            // 
            // cmbCategoryName
            // 
            this.cmbCategoryName.DisplayMember = "Value";
            this.cmbCategoryName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCategoryName.FormattingEnabled = true;
            this.cmbCategoryName.Location = new System.Drawing.Point(92, 52);
            this.cmbCategoryName.Name = "cmbCategoryName";
            this.cmbCategoryName.Size = new System.Drawing.Size(172, 21);
            this.cmbCategoryName.TabIndex = 2;
            this.cmbCategoryName.ValueMember = "Key";
            // 
            // lblIndex
            // 
            this.lblIndex.AutoSize = true;
            this.lblIndex.Location = new System.Drawing.Point(3, 36);
            this.lblIndex.Name = "lblIndex";
            this.lblIndex.Size = new System.Drawing.Size(45, 13);
            this.lblIndex.TabIndex = 3;
            this.lblIndex.Text = "Indeks :";
            // 
            // tbArticleIndeks
            // 
            this.tbArticleIndeks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbArticleIndeks.Location = new System.Drawing.Point(92, 29);
            this.tbArticleIndeks.Name = "tbArticleIndeks";
            this.tbArticleIndeks.Size = new System.Drawing.Size(352, 20);
            this.tbArticleIndeks.TabIndex = 4;
            this.tbArticleIndeks.TextChanged += new System.EventHandler(this.tbArticleIndeks_TextChanged);
            // 
            // cmbAttributeName
            // 
            this.cmbAttributeName.DisplayMember = "Value";
            this.cmbAttributeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAttributeName.FormattingEnabled = true;
            this.cmbAttributeName.Location = new System.Drawing.Point(270, 52);
            this.cmbAttributeName.Name = "cmbAttributeName";
            this.cmbAttributeName.Size = new System.Drawing.Size(174, 21);
            this.cmbAttributeName.TabIndex = 5;
            this.cmbAttributeName.ValueMember = "Key";
            // 
            // lblArticleName
            // 
            this.lblArticleName.AutoSize = true;
            this.lblArticleName.Location = new System.Drawing.Point(3, 9);
            this.lblArticleName.Name = "lblArticleName";
            this.lblArticleName.Size = new System.Drawing.Size(89, 13);
            this.lblArticleName.TabIndex = 6;
            this.lblArticleName.Text = "Nazwa Artykułu :";
            // 
            // tbArticleName
            // 
            this.tbArticleName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbArticleName.Location = new System.Drawing.Point(92, 6);
            this.tbArticleName.Name = "tbArticleName";
            this.tbArticleName.Size = new System.Drawing.Size(433, 20);
            this.tbArticleName.TabIndex = 7;
            this.tbArticleName.TextChanged += new System.EventHandler(this.tbArticleName_TextChanged);
            // 
            // btnFilter
            // 
            this.btnFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFilter.Location = new System.Drawing.Point(450, 27);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(75, 23);
            this.btnFilter.TabIndex = 8;
            this.btnFilter.Text = "Filtruj";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnCleanFilter
            // 
            this.btnCleanFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCleanFilter.Location = new System.Drawing.Point(450, 50);
            this.btnCleanFilter.Name = "btnCleanFilter";
            this.btnCleanFilter.Size = new System.Drawing.Size(75, 23);
            this.btnCleanFilter.TabIndex = 9;
            this.btnCleanFilter.Text = "Czyść";
            this.btnCleanFilter.UseVisualStyleBackColor = true;
            this.btnCleanFilter.Click += new System.EventHandler(this.btnCleanFilter_Click);
            // 
            // UcFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnCleanFilter);
            this.Controls.Add(this.btnFilter);
            this.Controls.Add(this.tbArticleName);
            this.Controls.Add(this.lblArticleName);
            this.Controls.Add(this.cmbAttributeName);
            this.Controls.Add(this.tbArticleIndeks);
            this.Controls.Add(this.lblIndex);
            this.Controls.Add(this.cmbCategoryName);
            this.Controls.Add(this.cmbPrefix);
            this.MinimumSize = new System.Drawing.Size(528, 76);
            this.Name = "UcFilter";
            this.Size = new System.Drawing.Size(528, 76);
            this.Load += new System.EventHandler(this.UcFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ComboBox cmbPrefix;
        public System.Windows.Forms.ComboBox cmbCategoryName;
        private System.Windows.Forms.Label lblIndex;
        public System.Windows.Forms.TextBox tbArticleIndeks;
        public System.Windows.Forms.ComboBox cmbAttributeName;
        private System.Windows.Forms.Label lblArticleName;
        public System.Windows.Forms.TextBox tbArticleName;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.Button btnCleanFilter;
    }
}
