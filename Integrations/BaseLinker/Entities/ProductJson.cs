using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Interface;

namespace GALBEVIA.Integrations.BaseLinker.Entities
{
    /// <summary>
    /// This class is used to serialize product to json data format 
    /// </summary>
    public class ProductJson : ProductBase, IToJson
    {
        /// <summary>
        /// product_id SELF_DEFINED_ID: internal id of product; default: product name; visible in product list on storage platform and batch scan firm
        /// </summary>
        [JsonProperty(PropertyName = "product_id", NullValueHandling = NullValueHandling.Ignore)]
        public override string Id { get => base.Id; set => base.Id = value; }

        /// <summary>
        /// ean SELF_DEFINED_ID: barcode of product; visible in product list on storage platform and batch scan firm
        /// </summary>
        [JsonProperty(PropertyName = "ean", NullValueHandling = NullValueHandling.Ignore)]
        public override string EAN { get => base.EAN; set => base.EAN = value; }

        /// <summary>
        /// sku SELF_DEFINED_ID: vendor's symbol of product;  visible in product list on storage platform and batch scan firm
        /// </summary>
        [JsonProperty(PropertyName = "sku", NullValueHandling = NullValueHandling.Ignore)]
        public override string SKU { get => base.SKU; set => base.SKU = value; }

        /// <summary>
        /// name SELF_DEFINED_ID: name of product; required when adding new product; visible in product list on storage platform and batch scan firm
        /// </summary>
        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
        public override string Name { get => base.Name; set => base.Name = value; }

        /// <summary>
        /// quantity VALUE: initial quantity of product in storage
        /// </summary>
        [JsonProperty(PropertyName = "quantity", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public override int Quantity { get => base.Quantity; set => base.Quantity = value; }

        /// <summary>
        /// price_brutto VALUE: gross departure price in main currency (currency of storage prices)
        /// </summary>
        [JsonProperty(PropertyName = "price_brutto", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public override float PriceBrutto { get => base.PriceBrutto; set => base.PriceBrutto = value; }

        /// <summary>
        /// price_netto VALUE: net departure price in main currency (currency of storage prices)
        /// </summary>
        [JsonProperty(PropertyName = "price_netto", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public override float PriceNetto { get => base.PriceNetto; set => base.PriceNetto = value; }

        /// <summary>
        /// tax_rate VALUE: departure VAT indicator
        /// </summary>
        [JsonProperty(PropertyName = "tax_rate", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public override int TaxRate { get => base.TaxRate; set => base.TaxRate = value; }

        /// <summary>
        /// weight VALUE: departure weight
        /// </summary>
        [JsonProperty(PropertyName = "weight", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public override float Weight { get => base.Weight; set => base.Weight = value; }

        /// <summary>
        /// description RICH_TEXT: product description
        /// </summary>
        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
        public override string Description { get => base.Description; set => base.Description = value; }

        /// <summary>
        /// description_extra1 RICH_TEXT: extra description field 1
        /// </summary>
        [JsonProperty(PropertyName = "description_extra1", NullValueHandling = NullValueHandling.Ignore)]
        public override string DescriptionExtra1 { get => base.DescriptionExtra1; set => base.DescriptionExtra1 = value; }

        /// <summary>
        /// description_extra2 RICH_TEXT: extra description field 2
        /// </summary>
        [JsonProperty(PropertyName = "description_extra2", NullValueHandling = NullValueHandling.Ignore)]
        public override string DescriptionExtra2 { get => base.DescriptionExtra2; set => base.DescriptionExtra2 = value; }

        /// <summary>
        /// description_extra3 RICH_TEXT: extra description field 3
        /// </summary>
        [JsonProperty(PropertyName = "description_extra3", NullValueHandling = NullValueHandling.Ignore)]
        public override string DescriptionExtra3 { get => base.DescriptionExtra3; set => base.DescriptionExtra3 = value; }

        /// <summary>
        /// description_extra4 RICH_TEXT: extra description field 4
        /// </summary>
        [JsonProperty(PropertyName = "description_extra4", NullValueHandling = NullValueHandling.Ignore)]
        public override string DescriptionExtra4 { get => base.DescriptionExtra4; set => base.DescriptionExtra4 = value; }

        /// <summary>
        /// man_name VALUE: manufacturer's name
        /// </summary>
        [JsonProperty(PropertyName = "man_name", NullValueHandling = NullValueHandling.Ignore)]
        public override string ManufacturerName { get => base.ManufacturerName; set => base.ManufacturerName = value; }

        /// <summary>
        /// category_id SELF_DEFINED_ID: category identifier; default: "NO CATEGORY" documented in 7.1 getCategories
        /// </summary>
        [JsonProperty(PropertyName = "category_id", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public override int CategoryId { get => base.CategoryId; set => base.CategoryId = value; }

        /// <summary>
        /// images[] IMAGE: list of images, one by one, see images section
        /// </summary>
        [JsonProperty(PropertyName = "images", NullValueHandling = NullValueHandling.Ignore)]
        public override string[] Images { get => base.Images; set => base.Images = value; }

        /// <summary>
        /// features[FEATURE]
        /// 
        /// This field cannot be empty for manutacturer identification standard GPSR  
        /// 
        /// see: https://doc.baselinker.com/storage_api/addProduct.html
        /// </summary>
        [JsonProperty(PropertyName = "features", NullValueHandling = NullValueHandling.Ignore)]
        public override System.Collections.Generic.List<Common.Parameters.Feature> Features { get => base.Features; set => base.Features = value; }


        /// <summary>
        /// Serrialize object ProductJson to json format
        /// </summary>
        /// <returns>object ProductJson in json format</returns>
        public string ToJson()
        {
            // Null strings and arrays are left out, and so are numeric fields at zero. So a
            // quantity, price, tax rate, weight or category of 0 is never sent. The service then
            // applies its own default instead of a literal 0.
            return JsonConvert.SerializeObject(this);
        }
    }
}
