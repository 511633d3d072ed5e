/*
 * Read-only contract that returns article projections by id, by free-text filter, by prefix, or by
 * combined name, category, attribute and prefix filters.
 */
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository
{
    /// <summary>
    /// Interface to read articles (dto) from DB.
    /// </summary>
    public interface IArticleQueriesRepository : IRepository
    {
        IEnumerable<ArticleProjection> ReadById(IEnumerable<int> ids);
        ArticleProjection ReadById(int id);
        IEnumerable<ArticleProjection> FilterByString(string filterString);
        IEnumerable<ArticleProjection> ReadNotLinked(string prefix);
        IEnumerable<ArticleProjection> ReadFiltered(string name, int? categoryId, int[] attributeId, string prefixIndex);
        /// <summary>
        /// This overload returns ArticleProjectionExtended, which also carries category and
        /// attribute names. The assigned parameter is nullable.
        /// </summary>
        IEnumerable<ArticleProjectionExtended> ReadFiltered(string prefix, string index,string articleName, int[] categoriesIds, int[] attributesIds, bool? assigned);

    }
}
