/*
 * Holds one bonus settlement as the forms show it, converted from the BonusInvoice entity, and
 * renders it as one semicolon-separated line for file export.
 */
using System;
using System.Linq;

namespace GALBEVIA.Bonuses.UI.Models
{
    public class BonusInvoiceUI
    {
        public int BonusInvoiceId { get; set; }

        public string BonusInvoiceName { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime DiscountPeriodStartdate { get; set; }

        public DateTime DiscountPeriodEndDate { get; set; }

        public double Netto { get; set; }

        public double Vat { get; set; }

        public ContractorBaseUI Contractor { get; set; }

        public InvoiceUI[] Invoices { get; set; }

        public string ToCsv()
        {
            // Invoice names are joined with commas so they all fit in the last field; invoices "A"
            // and "B" give "A,B", and Contractor and Invoices must be non-null.
            var invoicesJoined = string.Join(",", Invoices.Select(s => s.InvoiceName));
            // Dates use the default DateTime text, with time of day, unlike the short dates shown
            // in the list view.
            return $"{Contractor.ContractorName};{BonusInvoiceName};{CreationDate};{DiscountPeriodStartdate};{DiscountPeriodEndDate};{Netto};{Vat};{invoicesJoined}";
        }
    }
}
