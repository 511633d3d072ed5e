namespace GALBEVIA.Common.Controls
{
    partial class MeldanoDataGridViewExtended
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            GALBEVIA.Common.Controls.Style.MeldanoDataGridViewCellStyleLight meldanoDataGridViewCellStyleLight1 = new GALBEVIA.Common.Controls.Style.MeldanoDataGridViewCellStyleLight();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlFilterAndOptions = new System.Windows.Forms.Panel();
            this.btnShowHideGridColumns = new System.Windows.Forms.Button();
            this.tbFilter = new GALBEVIA.Common.Controls.MeldanoTimedTextBox();
            this.lblFilter = new System.Windows.Forms.Label();
            this.MeldanoDataGridView = new GALBEVIA.Common.Controls.MeldanoDataGridView();
            this.SearchToolStrip = new GALBEVIA.Common.Controls.MeldanoDataGridViewSearchToolStrip();
            this.pnlFilterAndOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MeldanoDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFilterAndOptions
            // 
            this.pnlFilterAndOptions.Controls.Add(this.btnShowHideGridColumns);
            this.pnlFilterAndOptions.Controls.Add(this.tbFilter);
            this.pnlFilterAndOptions.Controls.Add(this.lblFilter);
            this.pnlFilterAndOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilterAndOptions.Location = new System.Drawing.Point(2, 29);
            this.pnlFilterAndOptions.Name = "pnlFilterAndOptions";
            this.pnlFilterAndOptions.Size = new System.Drawing.Size(596, 27);
            this.pnlFilterAndOptions.TabIndex = 5;
            // 
            // btnShowHideGridColumns
            // 
            this.btnShowHideGridColumns.BackgroundImage = global::GALBEVIA.Common.Controls.Properties.Resources.more_vertical_18dp;
            this.btnShowHideGridColumns.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnShowHideGridColumns.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnShowHideGridColumns.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShowHideGridColumns.Location = new System.Drawing.Point(573, 0);
            this.btnShowHideGridColumns.MaximumSize = new System.Drawing.Size(23, 23);
            this.btnShowHideGridColumns.MinimumSize = new System.Drawing.Size(23, 23);
            this.btnShowHideGridColumns.Name = "btnShowHideGridColumns";
            this.btnShowHideGridColumns.Size = new System.Drawing.Size(23, 23);
            this.btnShowHideGridColumns.TabIndex = 2;
            this.btnShowHideGridColumns.UseVisualStyleBackColor = true;
            this.btnShowHideGridColumns.Click += new System.EventHandler(this.btnShowHideGridColumns_Click);
            // 
            // tbFilter
            // 
            this.tbFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFilter.Location = new System.Drawing.Point(32, 0);
            this.tbFilter.MinimumSize = new System.Drawing.Size(100, 23);
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Size = new System.Drawing.Size(539, 23);
            this.tbFilter.TabIndex = 1;
            this.tbFilter.TextChangedCompleteDelay = System.TimeSpan.Parse("00:00:00.1000000");
            this.tbFilter.TextChangedComplete += new System.EventHandler<System.EventArgs>(this.tbFilter_TextChangedComplete);
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(3, 6);
            this.lblFilter.Margin = new System.Windows.Forms.Padding(3);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(26, 13);
            this.lblFilter.TabIndex = 3;
            this.lblFilter.Text = "Filtr:";
            // 
            // MeldanoDataGridView
            // 
            this.MeldanoDataGridView.AllowDrop = true;
            this.MeldanoDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.MeldanoDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.MeldanoDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MeldanoDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MeldanoDataGridView.FilterAndSortEnabled = true;
            this.MeldanoDataGridView.Location = new System.Drawing.Point(2, 56);
            this.MeldanoDataGridView.Name = "MeldanoDataGridView";
            this.MeldanoDataGridView.RowHeadersVisible = false;
            this.MeldanoDataGridView.Size = new System.Drawing.Size(596, 289);
            this.MeldanoDataGridView.TabIndex = 6;
            meldanoDataGridViewCellStyleLight1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.MeldanoDataGridView.MeldanoAlternatingCellStyle1 = meldanoDataGridViewCellStyleLight1;
            this.MeldanoDataGridView.MeldanoAlternatingCellStyle2 = dataGridViewCellStyle1;
            this.MeldanoDataGridView.SortingChanged += new System.EventHandler<GALBEVIA.Common.Controls.SortingAndFiltering.SortEventArgs>(this.MeldanoDataGridView_SortingChanged);
            this.MeldanoDataGridView.FilterStringChanged += new System.EventHandler<GALBEVIA.Common.Controls.SortingAndFiltering.FilterEventArgs>(this.MeldanoDataGridView_FilterStringChanged);
            this.MeldanoDataGridView.MeldanoCellValueNeeded += new System.EventHandler<GALBEVIA.Common.Controls.MeldanoDataGridViewCellValueEventArgs>(this.MeldanoDataGridView_MeldanoCellValueNeeded);
            this.MeldanoDataGridView.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.MeldanoDataGridView_CellContextMenuStripNeeded);
            this.MeldanoDataGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.MeldanoDataGridView_CellMouseDoubleClick);
            this.MeldanoDataGridView.RowContextMenuStripNeeded += new System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventHandler(this.MeldanoDataGridView_RowContextMenuStripNeeded);
            // 
            // SearchToolStrip
            // 
            this.SearchToolStrip.AllowMerge = false;
            this.SearchToolStrip.CaseSensitiveEnable = true;
            this.SearchToolStrip.CaseSensitiveVisible = true;
            this.SearchToolStrip.FromBeginEnable = true;
            this.SearchToolStrip.FromBeginVisible = true;
            this.SearchToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.SearchToolStrip.Location = new System.Drawing.Point(2, 2);
            this.SearchToolStrip.MaximumSize = new System.Drawing.Size(0, 27);
            this.SearchToolStrip.MinimumSize = new System.Drawing.Size(0, 27);
            this.SearchToolStrip.Name = "SearchToolStrip";
            this.SearchToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.SearchToolStrip.Reset = false;
            this.SearchToolStrip.Size = new System.Drawing.Size(596, 27);
            this.SearchToolStrip.TabIndex = 7;
            this.SearchToolStrip.Text = "Pasek Wyszukiwania";
            this.SearchToolStrip.WholeWordEnable = true;
            this.SearchToolStrip.WholeWordVisible = true;
            this.SearchToolStrip.Search += new GALBEVIA.Common.Controls.MeldanoDataGridViewSearchToolBarSearchEventHandler(this.SearchToolStrip_Search);
            // 
            // MeldanoDataGridViewExtended
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.MeldanoDataGridView);
            this.Controls.Add(this.pnlFilterAndOptions);
            this.Controls.Add(this.SearchToolStrip);
            this.DoubleBuffered = true;
            this.Name = "MeldanoDataGridViewExtended";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(600, 347);
            this.Load += new System.EventHandler(this.MeldanoDataGridViewExtended_Load);
            this.pnlFilterAndOptions.ResumeLayout(false);
            this.pnlFilterAndOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MeldanoDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlFilterAndOptions;
        private System.Windows.Forms.Button btnShowHideGridColumns;
        private MeldanoTimedTextBox tbFilter;
        private System.Windows.Forms.Label lblFilter;
        private MeldanoDataGridView MeldanoDataGridView;
        private MeldanoDataGridViewSearchToolStrip searchToolStrip;
    }
}
