using System;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Query odczytujące informacje czy wartośćnazwy jest unikalna dla całego systemu
    /// </summary>
    public sealed class AttributeNameUniqueCheck
    {
        /// <summary>
        /// Name checked for uniqueness; never blank and at most 50 characters.
        /// </summary>
        public string Name { get; }

        public int? CategoryId { get; }


        /// <summary>
        /// An attribute name check, optionally narrowed to one category.
        /// </summary>
        public AttributeNameUniqueCheck(string name, int? categoryId)
        {
            // The blank check runs first, so a null name gets this exception too.
            if (String.IsNullOrWhiteSpace(name) || name.Length > 50)
            {
                throw new ArgumentOutOfRangeException(
                    "Nazwa Atrybutu nie może być dłuższa niż 50 znaków i nie może składać się wyłącznie z białych znaków");
            }

            // A category id may be null, but when present it must be at least 1.
            if(categoryId != null && categoryId.Value <= 0)
            {
                    throw new ArgumentOutOfRangeException("Nie prawidłowy Id kategorii");
            }

            Name = name;
            CategoryId = categoryId;
        }
    }
}
