using System;
using GALBEVIA.Articles.AttributesAndCategories.API.Filters;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Klasa reprezentująca polecenie odczytu artykułów z uwzględnnieniem zadanych filtrów
    /// </summary>
    public sealed class ReadFilteredArticlesQuery : IQuery
    {
        /// <summary>
        /// Filtr - nazwa artykułu
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Filtr - Id przynależności do kategorii
        /// </summary>
        public int? CategoryId { get; }

        /// <summary>
        /// Filtr - Id przynależności do Atrybutów
        /// </summary>
        public int[] AttributesIds { get; }

        /// <summary>
        /// Filtr - prefix i index artykułu
        /// </summary>
        public string PrefixIndex { get; }


        /// <summary>
        /// Every filter is optional; null means that filter is not applied.
        /// </summary>
        public ReadFilteredArticlesQuery(int? categoryId = null, int[] attributesIds = null, string name = null, string prefixIndex = null)
        {
            Name = name;
            CategoryId = categoryId;
            AttributesIds = attributesIds;
            PrefixIndex = prefixIndex;
        }

        /// <summary>
        /// Copies the filter fields one to one, and the attribute array is shared with the filter.
        /// </summary>
        public ReadFilteredArticlesQuery(ArticleFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("Obiekt filtrowania nieprawidłowy");
            }

            Name = filter.Name;
            CategoryId = filter.CategoryId;
            AttributesIds = filter.AttributesIds;
            PrefixIndex = filter.PrefixIndex;
        }
    }
}
