/*
 * Formats int sequences as comma-separated text, e.g. {1, 2, 3} gives "1, 2, 3"; null gives an
 * empty string.
 */
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Extensions
{
    public static class ArrayIntExtension
    {
        public static string ArrayToString(this int[] array)
        {
            if (array == null) return string.Empty;
            return string.Join(", ", array);
        }
        public static string ArrayToString(this IEnumerable<int> array)
        {
            if (array == null) return string.Empty;
            // Materialises the sequence so the int[] overload does the joining.
            return array.ToArray().ArrayToString();
        }
    }
}
