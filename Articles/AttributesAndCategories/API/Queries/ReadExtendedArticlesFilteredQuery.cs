/*
 * Bundles the filters for reading articles together with their attributes: article name, prefix,
 * index, an assigned flag, and lists of category and attribute ids. Three constructors fill it:
 * from single ids, from id arrays, or from a Filter object. Single ids are wrapped into
 * one-element arrays, so the properties keep array form in every case.
 */
using System;
using GALBEVIA.Articles.AttributesAndCategories.API.Filters;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Klasa reprezentująca polecenie odczytu artykułów uzupełnionych o atrybuty k tórymi są skojarzone
    /// </summary>
    public sealed class ReadExtendedArticlesFilteredQuery : IQuery
    {
        public string ArticleName { get; }

        public int[] CategoriesIds { get; }

        public int[] AttributesIds { get; }

        public string Prefix { get; }

        public string Index { get; }

        public bool? Assigned { get; }

        public ReadExtendedArticlesFilteredQuery(int? categoryId = null,
            int? attributeId = null,
            string name = null,
            string prefix = null,
            string index = null,
            bool? assigned = null)
        {
            // A missing id leaves the array null rather than empty; for example, categoryId 7
            // gives CategoriesIds { 7 }, while no categoryId gives null.
            if (categoryId.HasValue)
            {
                CategoriesIds = new[] { categoryId.Value };
            }

            if (attributeId.HasValue)
            {
                AttributesIds = new[] { attributeId.Value };
            }

            ArticleName = name;
            Prefix = prefix;
            Index = index;
            Assigned = assigned;
        }

        public ReadExtendedArticlesFilteredQuery(int[] categoriesIds = null,
            int[] attributesIds = null,
            string name = null,
            string prefix = null,
            string index = null,
            bool? assigned = null)
        {
            ArticleName = name;
            // The arrays are stored by reference, not copied, so later changes made by the caller
            // show through.
            CategoriesIds = categoriesIds;
            AttributesIds = attributesIds;
            Prefix = prefix;
            Index = index;
            Assigned = assigned;
        }

        public ReadExtendedArticlesFilteredQuery(Filter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("Obiekt filtrowania nieprawidłowy");
            }

            if (filter.CategoryId != null)
            {
                CategoriesIds = new[]{filter.CategoryId.Value};
            }

            if (filter.AttributeId != null)
            {
                AttributesIds = new[] {filter.AttributeId.Value};
            }

            // Assigned is not taken from the filter here, so it stays null.
            ArticleName = filter.ArticleName;
            Prefix = filter.Prefix;
            Index = filter.Index;
        }
    }
}
