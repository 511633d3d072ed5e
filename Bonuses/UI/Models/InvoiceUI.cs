/*
 * Identifies one invoice by id and name; the name is what the forms show and export.
 */
namespace GALBEVIA.Bonuses.UI.Models
{
    public class InvoiceUI
    {
        public int InvoiceId { get; set; }

        public string InvoiceName { get; set; }
    }
}
