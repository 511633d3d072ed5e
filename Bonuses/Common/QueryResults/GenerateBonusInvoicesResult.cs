/*
 * Carries the bonus invoices created by a generation run.
 */
using GALBEVIA.Bonuses.Common.Entities;

namespace GALBEVIA.Bonuses.Common.QueryResults
{
    public class GenerateBonusInvoicesResult
    {
        public GenerateBonusInvoicesResult()
        {
            // Starts as an empty array, so callers can iterate without a null check.
            CreatedBonusInvoices = new BonusInvoice[] { };
        }
        public BonusInvoice[] CreatedBonusInvoices { get; set; }
    }
}
