/*
 * Turns attribute client models into a list of AttributeViewModel, copying id, name and
 * editability in input order; unlike CategoryViewCollection it does not sort.
 */
using SelroTro.Zwrotnica.AttributesAndCategories.Model;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Model
{
    public class AttributeViewCollection : List<AttributeViewModel>
    {
        public AttributeViewCollection(IEnumerable<AttributeClientModel> attributes)
        {
            // Null or empty input leaves the list empty.
            if (attributes == null || attributes.Count() <= 0)
                return;

            var attributesForView = attributes
                .Select(att => new AttributeViewModel(att.Id, att.Name, att.IsEditable));
            this.AddRange(attributesForView);  
        }
    }
}
