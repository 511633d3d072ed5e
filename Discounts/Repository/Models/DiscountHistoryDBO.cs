/*
 * One past change to a discount group: prior value, change time and the user who made it.
 */
using System;

namespace GALBEVIA.Discounts.Repository.Models
{
    public class DiscountHistoryDBO
    {
        public int Id { get; set; }
        public decimal? PreviousDiscountGroupValue { get; set; }
        public DateTime? DateOfLastChangeToDiscountGroupValue { get; set; }
        public UserDBO UserWhoMadeChangeToDiscountGroup { get; set; }
    }
}
