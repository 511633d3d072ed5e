/*
 * Carries an invoice's numeric id, its name, a gross money sum and a VAT sum as plain settable
 * properties.
 */
namespace GALBEVIA.Bonuses.Repository.Models
{
    public class InvoiceWithSumOfMoney
    {
        public int InvoiceId { get; set; }

        public string InvoiceName { get; set; }

        public double SumOfMoneyGross { get; set; }

        public double SumOfVat { get; set; }
    }
}
