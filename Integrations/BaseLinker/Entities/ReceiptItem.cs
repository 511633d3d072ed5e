using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Entities
{
    /// <summary>
    /// This class implements response normalizator 'ReceiptItem'
    /// </summary>
    public class ReceiptItem
    {
        /// <summary>
        /// Product Name
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        /// <summary>
        /// product's sku
        /// </summary>
        [JsonProperty(PropertyName = "sku")]
        public string SKU { get; set; }
        /// <summary>
        /// product's ean
        /// </summary>
        [JsonProperty(PropertyName = "ean")]
        public string EAN { get; set; }
        /// <summary>
        /// gross price
        /// </summary>
        [JsonProperty(PropertyName = "price_brutto")]
        public decimal PriceBrutto { get; set; }
        /// <summary>
        /// VAT
        /// </summary>
        [JsonProperty(PropertyName = "tax_rate")]
        public int TaxRate { get; set; }
        /// <summary>
        /// brought quantity
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }
    }
}
