/*
 * A source invoice, referenced from a bonus invoice by id and name.
 */
namespace GALBEVIA.Bonuses.Common.Entities
{
    public class Invoice
    {
        public int InvoiceId { get; set; }
        public string InvoiceName { get; set; }
    }
}
