/*
 * Sets a product's net and gross prices from a net customer price and the product's tax rate.
 */
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using System;

namespace GALBEVIA.Integrations.BaseLinker.Common.ExtensionMethods
{
    public static class BaseLinkerExtenders
    {
        public static void SetPrices(this Product article, decimal articleCustomerPrice)
        {
            // Gross comes from the unrounded net. At 23%, 10.005 gives 12.30615, stored as 12.31,
            // and net 10.01.
            var fullPrice = articleCustomerPrice * (1 + ((decimal)article.TaxRate / 100));

            article.PriceBrutto = Convert.ToSingle(decimal.Round(fullPrice, 2, MidpointRounding.AwayFromZero));
            article.PriceNetto = Convert.ToSingle(decimal.Round(articleCustomerPrice, 2, MidpointRounding.AwayFromZero));
        }
    }
}
