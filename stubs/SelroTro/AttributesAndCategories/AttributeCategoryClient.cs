// Stand-in for the ERP's gateway (SelroTro.Zwrotnica.AttributesAndCategories.AttributeCategoryClient)
// reading an attribute with its category: forwards to the attribute query handler of part 005.
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.API.Handlers;
using GALBEVIA.Articles.AttributesAndCategories.API.Queries;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;

namespace SelroTro.Zwrotnica.AttributesAndCategories
{
    public class AttributeCategoryClient
    {
        /// <summary>Null when no live attribute has this id.</summary>
        public AttributeCategoryProjection GetAttributeAndCategoryByAttributeId(int attributeId)
        {
            var handler = new ArticleAttributeQueryHandler();
            if (!handler.Handle(new ReadByIdAttributeQuery(new[] { attributeId })).Any())
                return null;
            return handler.Handle(new ReadByIdSingleAttributeAndCategoryQuery(attributeId));
        }
    }
}
