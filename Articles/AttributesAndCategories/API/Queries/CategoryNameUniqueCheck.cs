using System;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Query odczytujące informacje czy wartość nazwy jest unikalna dla systemu Kategorii
    /// </summary>
    public sealed class CategoryNameUniqueCheck
    {
        /// <summary>
        /// Category name checked for uniqueness; never blank and at most 50 characters.
        /// </summary>
        public string Name { get; }

        public CategoryNameUniqueCheck(string name)
        {
            // The blank check runs first, so a null name gets ArgumentOutOfRangeException too.
            if (String.IsNullOrWhiteSpace(name) || name.Length > 50)
            {
                throw new ArgumentOutOfRangeException(
                    "Nazwa Kategori nie może być dłuższa niż 50 znaków i nie może składać się wyłącznie z białych znaków");
            }

            Name = name;
        }
    }
}
