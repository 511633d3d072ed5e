/*
 * Links a local article id to a BaseLinker product id and category. The derived class adds a name
 * and a prefix index, which the search criteria copy and ToString prints.
 */
namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public class ArticleBaseLinker : ArticleBaseLinkerBase
    {
        public string Name { get; set; }
        public string PrefixIndex { get; set; }

        public override string ToString()
        {
            // Prints only the prefix index, article id and product id. Name and CategoryId are
            // left out.
            return string.Format("PrefiksIndeks = {0}, art_id = {1}, baselinker_id = {2}", this.PrefixIndex, this.ArtId, this.ProductId);
        }
    }

    public class ArticleBaseLinkerBase
    {
        public int ArtId { get; set; }

        /// <summary>
        /// ProductId z baselinkera.
        /// </summary>
        public string ProductId { get; set; }

        public string CategoryId { get; set; }

        public ArticleBaseLinkerBase()
        { }

        public ArticleBaseLinkerBase(int artId, string productId, string categoryId)
        {
            this.ArtId = artId;
            this.ProductId = productId;
            this.CategoryId = categoryId;
        }

    }
}
