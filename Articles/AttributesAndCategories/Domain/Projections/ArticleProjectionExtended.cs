/*
 * Article projection widened with the names of the linked category and attribute, as returned by
 * the extended filter query.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Projections
{
    public class ArticleProjectionExtended : ArticleProjection
    {
        public string CategoryName { get; set; }
        public string AttributeName { get; set; }

        public ArticleProjectionExtended() : base()
        {

        }
    }
}
