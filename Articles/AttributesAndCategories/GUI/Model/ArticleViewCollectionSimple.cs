/*
 * Builds a list of IArticleViewModel from article client models, one ArticleViewModel per input in
 * the same order, carrying only id, name, prefix index and attribute id.
 */
using SelroTro.Zwrotnica.AttributesAndCategories.Model;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Articles.AttributesAndCategories.GUI.Model
{
    public class ArticleViewCollectionSimple : List<IArticleViewModel>
    {
        public ArticleViewCollectionSimple(IEnumerable<ArticleClientModel> articles)
        {
            // Null or empty input yields an empty list.
            if (articles == null || articles.Count() <= 0)
                return;

            var associatedArticles = articles
                .Select(art => new ArticleViewModel(art.ArticleId, art.Name, art.PrefixIndex
                    , art.AttributeId));

            this.AddRange(associatedArticles);
        }

        public ArticleViewCollectionSimple()
        {
        }
    }
}
