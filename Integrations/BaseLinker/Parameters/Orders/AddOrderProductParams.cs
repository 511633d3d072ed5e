using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using System.Linq;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    //order_id – the order to which the product should be added
    //storage – product warehouse type('db', 'warehouse', 'shop', 'external')
    //storage_id – product warehouse ID(possible values are: identifiers of database or Allegro account(eg: auction_123), empty – for external warehouses)
    //product_id – product identifier(if 'db' warehouse) or identifier from an external warehouse(if 'warehouse', 'shop' or 'external')
    //variant_id – product variant identifier(optional)
    //auction_id – Allegro offer identifier(optional if 'storage' = 'db'; obligatory if 'storage' = 'shop')
    //name – product name(download from the warehouse happens if the field is empty)
    //sku – product identifier in the store(download from the warehouse happens if the field is empty)
    //ean – EAN product identifier(download from the warehouse happens if the field is empty)
    //attributes – variant description(if it is, field type: char, max. 255 chars: eg: Size: XL, Color: blue)
    //price_brutto – brut product value(download from the warehouse happens if the field is empty)
    //tax_rate – product VAT rate(download from the warehouse happens if the field is empty)
    //quantity – number of products(greater than zero)
    //weight – product weight(download from the warehouse happens if the field is empty)

    public class AddOrderProductParams : BaseLinkerOrdersRequestParams
    {
        /// <summary>
        /// Adds one product line to an existing order. The header comments describe when empty
        /// fields are looked up from the warehouse.
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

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
        public string SKU { get; set; }

        [JsonProperty(PropertyName = "ean")]
        public string EAN { get; set; }

        [JsonProperty(PropertyName = "attributes")]
        public string Attributes { get; set; }

        /// <summary>
        /// PriceBrutto, TaxRate, Quantity and Weight are not nullable. They are always sent, as 0
        /// when unset.
        /// </summary>
        [JsonProperty(PropertyName = "price_brutto")]
        public decimal PriceBrutto { get; set; }

        [JsonProperty(PropertyName = "tax_rate")]
        public int TaxRate { get; set; }

        [JsonProperty(PropertyName = "quantity")]
        public int Quantity{ get; set; }

        [JsonProperty(PropertyName = "weight")]
        public decimal Weight { get; set; }
    }
}
