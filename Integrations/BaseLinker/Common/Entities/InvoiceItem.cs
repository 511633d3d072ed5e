/*
 * Invoice line for Json.NET. Each property is read and written under the snake_case key in its
 * JsonProperty attribute, such as price_brutto.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public class InvoiceItem
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "sku")]
        public string SKU { get; set; }

        [JsonProperty(PropertyName = "ean")]
        public string EAN { get; set; }

        [JsonProperty(PropertyName = "price_brutto")]
        public decimal PriceBrutto { get; set; }

        [JsonProperty(PropertyName = "price_netto")]
        public decimal PriceNetto { get; set; }

        /// <summary>
        /// TaxRate and Quantity are int, so they hold whole numbers only.
        /// </summary>
        [JsonProperty(PropertyName = "tax_rate")]
        public int TaxRate { get; set; }

        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }
    }
}
