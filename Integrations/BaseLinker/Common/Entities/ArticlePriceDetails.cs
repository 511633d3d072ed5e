/*
 * Price data for one article: id, prefix, base sales price with its currency id, discount group
 * and base price. It also holds one flag, exposed both as a bool and as a "T"/"N" string.
 */
namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public class ArticlePriceDetails
    {

        /// <summary>
        /// Backs both flag properties, so setting either one changes what the other reads.
        /// </summary>
        private bool _basePriceNegativeDiscount;

        public int ArticleId { get; set; }
        public string Prefix { get; set; }
        public decimal BaseSalesPrice { get; set; }
        public decimal BaseSalesCurrencyId { get; set; }
        public int DiscountGroupId { get; set; }
        public decimal BasePrice { get; set; }

        public string BasePriceNegativeDiscountString
        {
            get
            {
                if (_basePriceNegativeDiscount)
                {
                    return "T";
                }
                else
                {
                    return "N";
                }
            }
            set
            {
                // Only an exact "T" sets true. "N", lowercase "t", null or any other text sets
                // false, and the getter then returns "N".
                if (value == "T")
                {
                    _basePriceNegativeDiscount = true;
                }
                else
                {
                    _basePriceNegativeDiscount = false;
                }
            }
        }
        public bool BasePriceNegativeDiscountBoolean
        {
            get
            {
                return _basePriceNegativeDiscount;
            }
            set
            {
                _basePriceNegativeDiscount = value;
            }
        }

    }
}
