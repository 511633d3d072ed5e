/*
 * Lets sets and LINQ operations treat discount groups that share a DiscountGroupId as the same
 * group.
 */
using System.Collections.Generic;
using GALBEVIA.Bonuses.Common.Entities;

namespace GALBEVIA.Bonuses.Common.Comparers
{
    public class DiscountGroupComparer : IEqualityComparer<DiscountGroup>
    {
        public bool Equals(DiscountGroup x, DiscountGroup y)
        {
            // DiscountGroupName plays no part in equality.
            return x.DiscountGroupId == y.DiscountGroupId;
        }

        public int GetHashCode(DiscountGroup obj)
        {
            return obj.DiscountGroupId.GetHashCode();
        }
    }
}
