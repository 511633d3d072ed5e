/*
 * Reads price data through ZWIntegrations, creating a new instance for each call. GetPrices looks
 * up a price using only the product's PrefixIndex together with the contractor info.
 */
using System.Collections.Generic;
using SelroTro.Zwrotnica;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Entities.MotoProfil;

namespace GALBEVIA.Integrations.BaseLinker.Services
{
    public class ContractorPriceService
    {
        public decimal GetPrices(Product article, ContractorPriceInfo contractor)
        {
            var zwIntegrations = new ZWIntegrations();
            // Only PrefixIndex is taken from article, so a null article throws here.
            return zwIntegrations.GetPrices(article.PrefixIndex, contractor);
        }

        public ArticlePriceDetails GetPriceDetails(string prefiksIndeks)
        {
            var zwIntegrations = new ZWIntegrations();
            return zwIntegrations.GetPriceDetails(prefiksIndeks);
        }

        public Dictionary<string, decimal> GetProductPrefixRate()
        {
            return new ZWIntegrations().GetProductPrefixRate();
        }
    }
}
