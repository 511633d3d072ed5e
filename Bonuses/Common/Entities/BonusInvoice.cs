/*
 * Holds one bonus invoice: its contractor, the threshold applied, the source invoices, and net and
 * VAT amounts for a discount period.
 */
using System;

namespace GALBEVIA.Bonuses.Common.Entities
{
    public class BonusInvoice
    {
        public int BonusInvoiceId { get; set; }
        public string BonusInvoiceName { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime DiscountPeriodStartdate { get; set; }
        public DateTime DiscountPeriodEndDate { get; set; }
        public double Netto { get; set; }
        public double Vat { get; set; }
        public BonusThreshold BonusThreshold { get; set; }
        public ContractorBase Contractor { get; set; }
        public Invoice[] Invoices { get; set; }

        public void GenerateBonusInvoiceName(int bonusInvoiceNumber)
        {
            var dt = DateTime.Now;
            // The month is not zero-padded and comes from the current clock, not CreationDate, so
            // number 7 in month 3 yields "FB 7/3/" followed by the year.
            BonusInvoiceName = $"FB {bonusInvoiceNumber}/{dt.Month}/{dt.Year}";
        }
    }
}
