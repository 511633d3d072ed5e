/*
 * Matches prefixes by PrefixName, ignoring case, so "ab" and "AB" count as one prefix.
 */
using System;
using System.Collections.Generic;
using GALBEVIA.Bonuses.Common.Entities;

namespace GALBEVIA.Bonuses.Common.Comparers
{
    public class PrefixComparer : IEqualityComparer<Prefix>
    {
        public bool Equals(Prefix x, Prefix y)
        {
            return string.Equals(x.PrefixName, y.PrefixName, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(Prefix obj)
        {
            // Hashing follows the same case-insensitive rule as Equals, and a null name hashes to
            // 0.
            return obj.PrefixName == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj.PrefixName);
        }
    }
}
