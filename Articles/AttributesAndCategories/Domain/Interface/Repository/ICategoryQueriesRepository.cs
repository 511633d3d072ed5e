/*
 * Read-only contract for category projections, plus a lookup of the attribute ids that belong to a
 * category.
 */
using System.Collections.Generic;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository
{
    /// <summary>
    /// Read only interface for categories.
    /// </summary>
    public interface ICategoryQueriesRepository : IRepository
    {
        IEnumerable<CategoryProjection> ReadAll();
        IEnumerable<CategoryProjection> ReadById(IEnumerable<int> ids);
        CategoryProjection ReadById(int id);
        IEnumerable<CategoryProjection> ReadByName(string name);
        /// <summary>
        /// The deleted parameter defaults to false. Because it is bool?, null can also be passed.
        /// </summary>
        IEnumerable<int> ReadAttibutesIds(int categoryId, bool? deleted = false);
    }
}
