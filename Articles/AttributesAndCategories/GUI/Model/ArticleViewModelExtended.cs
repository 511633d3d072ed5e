/*
 * Article row for the view that adds attribute and category names to the simple article fields;
 * unlike ArticleViewModel, every property has a public setter, so values can change after
 * construction.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Model
{
    public class ArticleViewModelExtended : IArticleViewModelExtended
    {
        public ArticleViewModelExtended(int articleId, string name, string prefixIndex, 
            int? attributeId, string attributeName, string categoryName)
        {
            ArticleId = articleId;
            Name = name;
            // The prefixIndex argument is stored under the PrefiksIndeks name.
            PrefiksIndeks = prefixIndex;
            AttributeId = attributeId;
            AttributeName = attributeName;
            CategoryName = categoryName;
        }

        public int ArticleId { get; set; }

        public string Name { get; set; }

        public string PrefiksIndeks { get; set; }

        public int? AttributeId { get; set; }

        public string AttributeName { get; set; }

        public string CategoryName { get; set; }
    }
}
