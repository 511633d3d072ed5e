/*
 * Holds a discount group's id and name, and shows the name wherever it is turned into text.
 */
namespace GALBEVIA.Bonuses.UI.Models
{
    public class DiscountGroupUI
    {
        public int DiscountGroupId { get; set; }
        public string DiscountGroupName { get; set; }

        public override string ToString()
        {
            return DiscountGroupName;
        }
    }
}
