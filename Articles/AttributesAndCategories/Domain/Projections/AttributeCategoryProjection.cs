/*
 * Pairs one category projection with one attribute projection, as returned by
 * ReadCategoryAndAttributeById.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Projections
{
    public class AttributeCategoryProjection
    {
        public CategoryProjection Category { get; set; }
        public AttributeProjection Attribute { get; set; }

        public AttributeCategoryProjection()
        {
        }
    }
}
