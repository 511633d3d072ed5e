/*
 * Turns category client models into a list of CategoryViewModel with id, name and editability,
 * sorted by name.
 */
using SelroTro.Zwrotnica.AttributesAndCategories.Model;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Model
{
    public class CategoryViewCollection : List<CategoryViewModel>
    {
        public CategoryViewCollection(IEnumerable<CategoryClientModel> categories)
        {
            if (categories == null || categories.Count() <= 0)
                return;

            var categoriesForView = categories
                .Select(cat => new CategoryViewModel(cat.Id, cat.Name, cat.IsEditable)).OrderBy(cat => cat.Name);
            this.AddRange(categoriesForView);
        }
    }
}
