using SelroTro.ObiektyDanych;
using SelroTro.Zwrotnica.AttributesAndCategories;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Helpers
{
    public static class UIHelpers
    {
        /// <summary>
        /// Pobiera klucze prefiksów zwracanych przez klasę Prefiksy.
        /// </summary>
        /// <returns>Tablica prefiksów typu string</returns>
        public static string[] ListOfPrefixes()
        {
            // Only the keys are taken; the values paired with them are dropped.
            return (from s in Prefiksy.ZwrocPrefiksy() select s.Key).ToArray();
        }

        /// <summary>
        /// Pobiera kolekcję Kategorii za pomocą CategoryClientModel, która następnie jest
        /// sortowana wg nazwy i wprowadzana w słowniku w parach, np. <20, "Akcesoria">.
        /// </summary>
        /// <returns>Słownik kategorii</returns>
        public static Dictionary<int, string> GetCategories()
        {
            // Pairs are added in name order, for example 20 with "Akcesoria". Two categories with
            // the same Id make Add throw an ArgumentException.
            Dictionary<int, string> categories = new Dictionary<int, string>();

            // Each call makes a new client and fetches the data again; nothing is cached.
            var categoryClientModels = new CategoryClient().GetCategories().OrderBy(c => c.Name);

            foreach (var item in categoryClientModels)
            {
                categories.Add(item.Id, item.Name);
            }

            return categories;
        }

        /// <summary>
        /// With a category id, only that category's attributes are returned; with null, all
        /// attributes are returned, ordered by name.
        /// </summary>
        public static Dictionary<int, string> GetAttributes(int? categoryId)
        {
            Dictionary<int, string> attributes = new Dictionary<int, string>();

            // Starts as an empty sequence, so the variable has a type before one of the two
            // branches fills it.
            var attributeClientModels = Enumerable.Empty<SelroTro.Zwrotnica.AttributesAndCategories.Model.AttributeClientModel>();

            if (categoryId.HasValue)
            {
                attributeClientModels = new AttributeClient().GetAttributesByCategoryId(categoryId.Value);
            }
            else
            {
                attributeClientModels = new AttributeClient().GetAttributes();
            }

            foreach (var item in attributeClientModels.OrderBy(a => a.Name))
            {
                // A repeated attribute Id makes Add throw an ArgumentException.
                attributes.Add(item.Id, item.Name);
            }

            return attributes;
        }

        /// <summary>
        /// Pobiera nazwę kategorii na podstawie zmiennej categoryId.
        /// </summary>
        /// <param name="categoryId">Id kategorii</param>
        /// <returns>Nazwa kategorii jako zmienna typu string</returns>
        public static string GetCategoryName(int categoryId)
        {
            var categoryClient = new CategoryClient().GetCategory(categoryId);

            // An unknown id gives an empty string, not null.
            return categoryClient == null ? string.Empty : categoryClient.Name;
        }

        /// <summary>
        /// Pobiera nazwę atrybutu na podstawie zmiennej attributeId.
        /// </summary>
        /// <param name="attributeId">Id atrybutu</param>
        /// <returns>Nazwa atrybutu jako zmienna typu string</returns>
        public static string GetAttributeName(int attributeId)
        {
            var attributeClient = new AttributeClient().GetAttribute(attributeId);

            // An unknown id gives an empty string, not null.
            return attributeClient == null ? string.Empty : attributeClient.Name;
        }

        /// <summary>
        /// Zwraca nazwę zakładki w formie "Kategoria, Atrybut" dla zmiennej attributeId.
        /// </summary>
        /// <param name="attributeId">Id atrybutu</param>
        /// <returns>Nazwa zakładki jako zmienna typu string</returns>
        public static string GetLabelForTabPage(int attributeId)
        {
            var attributeCategory = new AttributeCategoryClient().GetAttributeAndCategoryByAttributeId(attributeId);

            // For example, category "Akcesoria" with attribute "Kolor" gives "Akcesoria, Kolor".
            // An unknown id gives an empty string.
            return attributeCategory == null
                ? string.Empty
                : attributeCategory.Category.Name + ", " + attributeCategory.Attribute.Name;            
        }
    }
}
