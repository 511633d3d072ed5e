/*
 * Carries one discount group's settings for a contrahent and its change history, filled by
 * DiscountRepository.
 */
namespace GALBEVIA.Discounts.Repository.Models
{
    public class DiscountDBO
    {
        public int DiscountGroupId { get; set; }
        public decimal DiscountValue { get; set; }
        public string SpecialRate { get; set; }
        public string Source { get; set; }
        public bool MinMarginControl { get; set; }
        public decimal? MinMarginValue { get; set; }
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public DiscountHistoryDBO[] DiscountHistory { get; set; } = new DiscountHistoryDBO[0];
    }
}
