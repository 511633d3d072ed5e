/*
 * A discount group, which DiscountGroupComparer matches by its id alone.
 */
namespace GALBEVIA.Bonuses.Common.Entities
{
    public class DiscountGroup
    {
        public int DiscountGroupId { get; set; }
        public string DiscountGroupName { get; set; }
    }
}
