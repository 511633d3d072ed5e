/*
 * Read-only contract for attribute projections, looked up by id, name or category, or read in
 * full.
 */
using System.Collections.Generic;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository
{
    /// <summary>
    /// Read only interface for Attributes.
    /// </summary>
    public interface IAttributeQueriesRepository : IRepository
    {
        IEnumerable<AttributeProjection> ReadAll();
        IEnumerable<AttributeProjection> ReadById(IEnumerable<int> ids);
        AttributeProjection ReadById(int id);
        /// <summary>
        /// Returns the attribute and its category together in one AttributeCategoryProjection.
        /// </summary>
        AttributeCategoryProjection ReadCategoryAndAttributeById(int attributeId);
        IEnumerable<AttributeProjection> ReadByName(string name);
        IEnumerable<AttributeProjection> ReadByCategoryId(int categoryId);
    }
}
