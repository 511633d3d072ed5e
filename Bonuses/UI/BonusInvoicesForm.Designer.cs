namespace GALBEVIA.Bonuses.UI
{
    partial class BonusInvoicesForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BonusInvoicesForm));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.invoicesForBonusInvoiceBt = new System.Windows.Forms.ToolStripButton();
            this.SaveToolstripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteBonusInvoicesBt = new System.Windows.Forms.ToolStripButton();
            this.btWydrukPdf = new System.Windows.Forms.ToolStripButton();
            this.bonusesInvoicesClv = new SelroTro.Komponenty.TreeList.ContainerListView();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.invoicesForBonusInvoiceBt,
            this.SaveToolstripButton,
            this.deleteBonusInvoicesBt,
            this.btWydrukPdf});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(898, 33);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // invoicesForBonusInvoiceBt
            // 
            this.invoicesForBonusInvoiceBt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.invoicesForBonusInvoiceBt.Image = ((System.Drawing.Image)(resources.GetObject("invoicesForBonusInvoiceBt.Image")));
            this.invoicesForBonusInvoiceBt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.invoicesForBonusInvoiceBt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.invoicesForBonusInvoiceBt.Name = "invoicesForBonusInvoiceBt";
            this.invoicesForBonusInvoiceBt.Size = new System.Drawing.Size(30, 30);
            this.invoicesForBonusInvoiceBt.Text = "Wyświetl faktury";
            this.invoicesForBonusInvoiceBt.Click += new System.EventHandler(this.invoicesForBonusInvoiceBt_Click);
            // 
            // SaveToolstripButton
            // 
            this.SaveToolstripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveToolstripButton.Image = ((System.Drawing.Image)(resources.GetObject("SaveToolstripButton.Image")));
            this.SaveToolstripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SaveToolstripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveToolstripButton.Name = "SaveToolstripButton";
            this.SaveToolstripButton.Size = new System.Drawing.Size(30, 30);
            this.SaveToolstripButton.Text = "Zapisz do pliku";
            this.SaveToolstripButton.ToolTipText = "Zapisz do pliku";
            this.SaveToolstripButton.Click += new System.EventHandler(this.SaveToolstripButton_Click);
            // 
            // deleteBonusInvoicesBt
            // 
            this.deleteBonusInvoicesBt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteBonusInvoicesBt.Image = ((System.Drawing.Image)(resources.GetObject("deleteBonusInvoicesBt.Image")));
            this.deleteBonusInvoicesBt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteBonusInvoicesBt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteBonusInvoicesBt.Name = "deleteBonusInvoicesBt";
            this.deleteBonusInvoicesBt.Size = new System.Drawing.Size(30, 30);
            this.deleteBonusInvoicesBt.Text = "Usuń";
            this.deleteBonusInvoicesBt.Click += new System.EventHandler(this.deleteBonusInvoicesBt_Click);
            // 
            // btWydrukPdf
            // 
            this.btWydrukPdf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btWydrukPdf.Image = ((System.Drawing.Image)(resources.GetObject("btWydrukPdf.Image")));
            this.btWydrukPdf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btWydrukPdf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btWydrukPdf.Name = "btWydrukPdf";
            this.btWydrukPdf.Size = new System.Drawing.Size(30, 30);
            this.btWydrukPdf.Text = "Wydruk PDF";
            this.btWydrukPdf.Visible = false;
            this.btWydrukPdf.Click += new System.EventHandler(this.btWydrukPdf_Click);
            // 
            // bonusesInvoicesClv
            // 
            this.bonusesInvoicesClv.AllowMultiSelect = true;
            this.bonusesInvoicesClv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bonusesInvoicesClv.BackColorAlternating = System.Drawing.Color.Empty;
            this.bonusesInvoicesClv.DefaultItemHeight = 20;
            this.bonusesInvoicesClv.FilterStronicowanieObslugaWewnetrzna = false;
            this.bonusesInvoicesClv.FilterTextBox = null;
            this.bonusesInvoicesClv.InactiveColors = false;
            this.bonusesInvoicesClv.Location = new System.Drawing.Point(12, 36);
            this.bonusesInvoicesClv.Name = "bonusesInvoicesClv";
            this.bonusesInvoicesClv.RozmiarStrony = 50;
            this.bonusesInvoicesClv.Size = new System.Drawing.Size(874, 402);
            this.bonusesInvoicesClv.TabIndex = 0;
            this.bonusesInvoicesClv.ToolTipNaCalejKolumnie = false;
            this.bonusesInvoicesClv.VScrollBarValue = 0;
            this.bonusesInvoicesClv.DoubleClick += new System.EventHandler(this.bonusesInvoicesClv_DoubleClick);
            // 
            // BonusInvoicesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 450);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.bonusesInvoicesClv);
            this.Name = "BonusInvoicesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Spis";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private SelroTro.Komponenty.TreeList.ContainerListView bonusesInvoicesClv;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton deleteBonusInvoicesBt;
        private System.Windows.Forms.ToolStripButton invoicesForBonusInvoiceBt;
        private System.Windows.Forms.ToolStripButton btWydrukPdf;
        private System.Windows.Forms.ToolStripButton SaveToolstripButton;
    }
}
