/*
 * Carries a category name filter for a read by name.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Query odczytu kategorii na podstawie nazwy/nazwów
    /// </summary>
    public sealed class ReadByNameCategoryQuery : IQuery
    {
        public string Name { get; private set; }

        public ReadByNameCategoryQuery(string name)
        {
            // Stored without checks; the query handler returns an empty result for a null or blank
            // name.
            Name = name;
        }
    }
}
