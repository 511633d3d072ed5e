/*
 * Carries the fields for adding a variant under an existing product: the parent product_id, the
 * variant id, name, stock quantity, gross price, SKU and EAN, each sent under its matching
 * snake_case key. The storage id comes from the base class.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products
{
    public class AddProductVatiantParams : BaseLinkerRequestParams
    {
        [JsonProperty(PropertyName = "product_id")]
        public string product_id { get; set; }
        [JsonProperty(PropertyName = "variant_id")]
        public string variant_id { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string name { get; set; }
        [JsonProperty(PropertyName = "quantity")]
        public int quantity { get; set; }
        [JsonProperty(PropertyName = "price_brutto")]
        public float price_brutto { get; set; }    
        [JsonProperty(PropertyName = "sku")]
        public string sku { get; set; }
        [JsonProperty(PropertyName = "ean")]
        public string ean { get; set; }
    }
}
