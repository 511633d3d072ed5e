using System.Collections.Generic;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model.ReadModels;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Service
{
    /// <summary>
    /// Provides methods to query available categories.
    /// </summary>
    public interface ICategoryService : IRepository
    {
        /// <summary>
        /// Get existing categories stored in DB
        /// </summary>
        /// <param name="selrotro"></param>
        /// <returns></returns>
        List<CategoryVM> GetExisting(bool selrotro = false);
        /// <summary>
        /// Categories each paired with their attribute list, keyed by CategoryVM instances.
        /// </summary>
        CategoryAttributeVM GetExistingWithAttrributes(bool selrotro = false);
    }
}
