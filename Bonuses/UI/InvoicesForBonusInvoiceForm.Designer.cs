namespace GALBEVIA.Bonuses.UI
{
    partial class InvoicesForBonusInvoiceForm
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
            this.invoicesWithBonusInvoiceClv = new SelroTro.Komponenty.TreeList.ContainerListView();
            this.SuspendLayout();
            // 
            // invoicesWithBonusInvoiceClv
            // 
            this.invoicesWithBonusInvoiceClv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.invoicesWithBonusInvoiceClv.BackColorAlternating = System.Drawing.Color.Empty;
            this.invoicesWithBonusInvoiceClv.DefaultItemHeight = 20;
            this.invoicesWithBonusInvoiceClv.FilterStronicowanieObslugaWewnetrzna = false;
            this.invoicesWithBonusInvoiceClv.FilterTextBox = null;
            this.invoicesWithBonusInvoiceClv.InactiveColors = false;
            this.invoicesWithBonusInvoiceClv.Location = new System.Drawing.Point(12, 12);
            this.invoicesWithBonusInvoiceClv.Name = "invoicesWithBonusInvoiceClv";
            this.invoicesWithBonusInvoiceClv.RozmiarStrony = 50;
            this.invoicesWithBonusInvoiceClv.Size = new System.Drawing.Size(311, 426);
            this.invoicesWithBonusInvoiceClv.TabIndex = 0;
            this.invoicesWithBonusInvoiceClv.ToolTipNaCalejKolumnie = false;
            this.invoicesWithBonusInvoiceClv.VScrollBarValue = 0;
            // 
            // InvoicesForBonusInvoiceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 450);
            this.Controls.Add(this.invoicesWithBonusInvoiceClv);
            this.Name = "InvoicesForBonusInvoiceForm";
            this.Text = "Faktury";
            this.ResumeLayout(false);
        }

        private SelroTro.Komponenty.TreeList.ContainerListView invoicesWithBonusInvoiceClv;
    }
}
