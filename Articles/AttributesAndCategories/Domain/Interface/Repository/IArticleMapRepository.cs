/*
 * Write-side storage contract for article-to-attribute mappings. It loads one mapping by article
 * id and persists either one mapping or several at once.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository
{
    public interface IArticleMapRepository : IRepository
    {
        ArticleToAttributeMap Get(int articleId);
        void Save(ArticleToAttributeMap articleMap);
        void Save(params ArticleToAttributeMap[] articleMaps);
    }
}
