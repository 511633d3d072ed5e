using System.Collections.Generic;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model.ReadModels;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Service
{
    /// <summary>
    /// Provides methods to query available attributes.
    /// </summary>
    public interface IAttributesService : IRepository
    {
        /// <summary>
        /// Get existing attributes stored in DB
        /// </summary>
        /// <returns></returns>
        List<AttributeVM> GetExisting();
    }
}
