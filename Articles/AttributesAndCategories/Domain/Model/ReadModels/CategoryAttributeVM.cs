/*
 * Read model that maps each category to its attributes. CategoryVM keys compare by reference.
 */
using System.Collections.Generic;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Model.ReadModels
{
    public class CategoryAttributeVM : Dictionary<CategoryVM, List<AttributeVM>>
    {
        public CategoryAttributeVM() { }
    }
}
