// Stand-in for the ERP's article-to-attribute gateway
// (SelroTro.Zwrotnica.AttributesAndCategories.ArticleToAttributeMapClient): forwards each call to the
// article handlers of part 005.
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.API.Commands;
using GALBEVIA.Articles.AttributesAndCategories.API.Handlers.Article;
using GALBEVIA.Articles.AttributesAndCategories.API.Queries;
using SelroTro.Zwrotnica.AttributesAndCategories.Model;

namespace SelroTro.Zwrotnica.AttributesAndCategories
{
    public class ArticleToAttributeMapClient
    {
        /// <summary>Articles linked to any of the attributes.</summary>
        public List<ArticleClientModel> GetArticlesByAttributeIds(int[] attributeIds) =>
            new ArticleQueryHandler().Handle(new ReadFilteredArticlesQuery(attributesIds: attributeIds))
                .Select(a => new ArticleClientModel { ArticleId = a.ArticleId, Name = a.ArticleName, PrefixIndex = a.PrefixIndex, AttributeId = a.AttributeId })
                .ToList();

        public List<ArticleClientModelExtended> GetFilteredArticles(string prefix, string index, string name,
            int[] categoryIds, int[] attributeIds, bool? assigned) =>
            new ArticleQueryHandler().Handle(new ReadExtendedArticlesFilteredQuery(categoryIds, attributeIds, name, prefix, index, assigned))
                .Select(a => new ArticleClientModelExtended
                {
                    ArticleId = a.ArticleId, Name = a.ArticleName, PrefixIndex = a.PrefixIndex, AttributeId = a.AttributeId,
                    AttributeName = a.AttributeName, CategoryName = a.CategoryName
                })
                .ToList();

        /// <summary>Assigns the attribute to the article; null clears the assignment.</summary>
        public void ChangeAssignedAttribute(int articleId, int? attributeId) =>
            new ArticleToAtributeCommandHandler().Handle(new ChangeAssignedAttributeAttributeMapCommand(articleId, attributeId));

        /// <summary>One command per article.</summary>
        public void ChangeAssignedAttribute(int[] articleIds, int? attributeId)
        {
            foreach (var articleId in articleIds)
                ChangeAssignedAttribute(articleId, attributeId);
        }
    }
}
