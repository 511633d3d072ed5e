/*
 * Wraps a sequence of extended article client models as a list of ArticleViewModelExtended,
 * copying id, name, prefix index, attribute id, attribute name and category name one to one, in
 * input order.
 */
using SelroTro.Zwrotnica.AttributesAndCategories.Model;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Model
{
    public class ArticleViewCollectionExtended : List<ArticleViewModelExtended>
    {
        public ArticleViewCollectionExtended(IEnumerable<ArticleClientModelExtended> articles)
        {
            // Null or empty input leaves the list empty rather than throwing.
            if (articles == null || articles.Count() <= 0)
                return;

            var associatedArticles = articles
                .Select(art => new ArticleViewModelExtended(art.ArticleId, art.Name, art.PrefixIndex
                    , art.AttributeId, art.AttributeName, art.CategoryName));

            this.AddRange(associatedArticles);
        }

        public ArticleViewCollectionExtended()
        {
        }
    }
}
