/*
 * One entry in a price-update batch, sent inside UpdateProductsPricesParams.Products. product_id
 * and tax_rate are always written, while variant_id and both prices are dropped when null, so an
 * update can target the base product or change just one price.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products.Update
{
    //"product_id":"123",variant_id":"456","price_brutto":14.78,"price_wholesale_netto":12.1,"tax_rate":23}
    public class ProductUpdatePrice
    {
        [JsonProperty(PropertyName = "product_id")]
        public int ProductId { get; set; }
        [JsonProperty(PropertyName = "variant_id", NullValueHandling = NullValueHandling.Ignore)]
        public int? VariantId { get; set; }
        [JsonProperty(PropertyName = "price_brutto", NullValueHandling = NullValueHandling.Ignore)]
        public float? PriceBrutto { get; set; }
        [JsonProperty(PropertyName = "price_wholesale_netto", NullValueHandling = NullValueHandling.Ignore)]
        public float? PriceWholesaleNetto { get; set; }
        [JsonProperty(PropertyName = "tax_rate")]
        public int TaxRate { get; set; }

        /// <summary>
        /// Example: (123, null, 14.78f, null, 23) serializes to product_id 123, price_brutto 14.78
        /// and tax_rate 23, with no variant or wholesale key.
        /// </summary>
        public ProductUpdatePrice(int product_id, int? variant_id, float? price_brutto, float? price_wholesale_netto, int tax_rate)
        {
            ProductId = product_id;
            VariantId = variant_id;
            PriceBrutto = price_brutto;
            PriceWholesaleNetto = price_wholesale_netto;
            TaxRate = tax_rate;
        }
    }
}
