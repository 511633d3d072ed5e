/*
 * Fetches a SimpleArticle by article id through a new ZWIntegrations instance.
 */
using SelroTro.Zwrotnica;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;

namespace GALBEVIA.Integrations.BaseLinker.Services
{
    public class DeliveryArticleService
    {
        public SimpleArticle GetSimpleArticle(int artId)
        {
            return new ZWIntegrations().GetSimpleArticle(artId);
        }
    }
}
