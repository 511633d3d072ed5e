/*
 * Article row for the view whose values are all fixed by the constructor, since none of its
 * properties has a public setter.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Model
{
    public class ArticleViewModel : IArticleViewModel
    {
        public ArticleViewModel(int id, string name, string prefiksIndeks, int? attributeId)
        {
            ArticleId = id;
            Name = name;
            PrefiksIndeks = prefiksIndeks;
            AttributeId = attributeId;
        }

        public int ArticleId { get; }
        public string Name { get; }
        public string PrefiksIndeks { get; }
        public int? AttributeId { get; private set; }
    }
}
