/*
 * Lists the invoices behind the bonus settlements passed in, one row for each pair of settlement
 * and invoice, in two text-sorted columns; the constructor builds the columns and then fills the
 * rows once.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AutoMapper;
using SelroTro.Komponenty.TreeList;
using GALBEVIA.Bonuses.Services.Services;
using GALBEVIA.Bonuses.UI.Models;

namespace GALBEVIA.Bonuses.UI
{
    public partial class InvoicesForBonusInvoiceForm : Form
    {
        public InvoicesForBonusInvoiceForm(List<BonusInvoiceUI> bonusInvoices)
        {
            InitializeComponent();
            PrepareControls();
            LoadData(bonusInvoices);
        }

        private void PrepareControls()
        {
            invoicesWithBonusInvoiceClv.BeginUpdate();
            invoicesWithBonusInvoiceClv.Items.Clear();
            invoicesWithBonusInvoiceClv.Columns.Clear();

            // columns
            invoicesWithBonusInvoiceClv.Columns.Add("Rozliczenie", 160, ContentAlignment.BottomLeft);
            // Column order must match the Column enum below, which LoadData uses as SubItems
            // indices.
            invoicesWithBonusInvoiceClv.Columns.Add("Faktura", 160, ContentAlignment.BottomRight);

            //Ustawienie przy sortowaniu
            invoicesWithBonusInvoiceClv.Columns[(int)Column.BONUS_INVOICE_NAME].SortDataType = SortDataType.TEKST;
            invoicesWithBonusInvoiceClv.Columns[(int)Column.INVOICE_NAME].SortDataType = SortDataType.TEKST;

            invoicesWithBonusInvoiceClv.EndUpdate();
        }

        private void LoadData(List<BonusInvoiceUI> bonusInvoices)
        {
            invoicesWithBonusInvoiceClv.BeginUpdate();
            invoicesWithBonusInvoiceClv.Items.Clear();

            // Rows are flattened: a settlement with 2 invoices gives 2 rows, both showing the
            // settlement's name, and a settlement with no invoices gives none, so every Invoices
            // array must be non-null.
            foreach (var bonusInvoice in bonusInvoices)
            {
                foreach (var invoice in bonusInvoice.Invoices)
                {
                    var item = invoicesWithBonusInvoiceClv.Items.Add("");
                    item.SubItems[(int)Column.BONUS_INVOICE_NAME].Text = bonusInvoice.BonusInvoiceName;
                    item.SubItems[(int)Column.INVOICE_NAME].Text = invoice.InvoiceName;
                    // The row keeps the individual invoice, not the settlement it belongs to.
                    item.Tag = invoice;
                }
            }
            
            invoicesWithBonusInvoiceClv.EndUpdate();
        }

        private enum Column
        {
            BONUS_INVOICE_NAME = 0,
            INVOICE_NAME = 1,
        }
    }
}
