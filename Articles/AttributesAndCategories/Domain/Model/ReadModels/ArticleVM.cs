/*
 * Mutable read model holding an article's id, prefix, index and combined prefix-index. The
 * parameterless constructor lets properties be filled one by one.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Model.ReadModels
{
    public class ArticleVM
    {
        public int Id { get; set; }
        public string Prefix { get; set; }
        public string Index { get; set; }
        /// <summary>
        /// Set independently of Prefix and Index; nothing here keeps it in step with them.
        /// </summary>
        public string PrefixIndex { get; set; }

        public ArticleVM(int id, string prefix, string index, string prefixIndex)
        {
            Id = id;
            Prefix = prefix;
            Index = index;
            PrefixIndex = prefixIndex;
        }

        public ArticleVM()
        {

        }
    }
}
