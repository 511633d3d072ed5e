/*
 * Carries a single article prefix for reading articles that are not linked.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Filters;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Klasa reprezentująca polecenie odczytu artykułów niepowiązanych
    /// </summary>
    public sealed class ReadNotLinkedArticlesQuery : IQuery
    {
        public string Prefix { get; }

        public ReadNotLinkedArticlesQuery(string prefix)
        {
            // The prefix is stored as given, with no check for null or blank.
            Prefix = prefix;
        }
    }
}
