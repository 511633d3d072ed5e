/*
 * Describes the fields of one product line inside an order, located by order id and order product
 * id. It carries storage references, product identifiers, price, tax, quantity and weight.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class SetOrderProductFieldsParams : BaseLinkerOrdersRequestParams
    {
        /// <summary>
        /// Both locating ids are plain ints, so they are always serialised.
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

        [JsonProperty(PropertyName = "order_product_id")]
        public int OrderProductId { get; set; }

        [JsonProperty(PropertyName = "storage")]
        public string Storage { get; set; }

        [JsonProperty(PropertyName = "storage_id")]
        public string StorageId { get; set; }

        [JsonProperty(PropertyName = "product_id")]
        public string ProductId { get; set; }

        [JsonProperty(PropertyName = "variant_id")]
        public string VariantId { get; set; }

        [JsonProperty(PropertyName = "auction_id")]
        public string AuctionId { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "sku")]
        public string Sku { get; set; }

        [JsonProperty(PropertyName = "ean")]
        public string Ean { get; set; }

        [JsonProperty(PropertyName = "attributes")]
        public string Attributes { get; set; }

        /// <summary>
        /// PriceBrutto, TaxRate, Quantity and Weight are non-nullable and have no null handling, so
        /// all four are always written, as 0 when never assigned.
        /// </summary>
        [JsonProperty(PropertyName = "price_brutto")]
        public decimal PriceBrutto { get; set; }

        [JsonProperty(PropertyName = "tax_rate")]
        public int TaxRate { get; set; }

        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }

        [JsonProperty(PropertyName = "weight")]
        public decimal Weight { get; set; }
    }
}
