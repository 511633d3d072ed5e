/*
 * Builds the add-product request around a wrapped Entities.ProductJson. Every IProduct property
 * reads and writes straight through to that object, so this class keeps no product data of its
 * own. Only the storage id lives on the inherited base. ToJson serializes the wrapped object and
 * puts the storage id in front of its fields.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Integrations.BaseLinker.Common.Parameters;
using GALBEVIA.Integrations.BaseLinker.Common.Interface;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products
{
    public class AddProductParams : BaseLinkerRequestParams, IProduct
    {
        /// <summary>
        /// Backing object for all product properties below. Each constructor creates it before
        /// assigning anything, because every accessor dereferences it.
        /// </summary>
        Entities.ProductJson _productJson;
        public string Id { get => _productJson.Id; set => _productJson.Id = value; }
        public string EAN { get => _productJson.EAN; set => _productJson.EAN = value; }
        public string SKU { get => _productJson.SKU; set => _productJson.SKU = value; }
        public string Name { get => _productJson.Name; set => _productJson.Name = value; }
        public int Quantity { get => _productJson.Quantity; set => _productJson.Quantity = value; }
        public float PriceBrutto { get => _productJson.PriceBrutto; set => _productJson.PriceBrutto = value; }
        public float PriceNetto { get => _productJson.PriceNetto; set => _productJson.PriceNetto = value; }
        public int TaxRate { get => _productJson.TaxRate; set => _productJson.TaxRate = value; }
        public float Weight { get => _productJson.Weight; set => _productJson.Weight = value; }
        public string Description { get => _productJson.Description; set => _productJson.Description = value; }
        public string DescriptionExtra1 { get => _productJson.DescriptionExtra1; set => _productJson.DescriptionExtra1 = value; }
        public string DescriptionExtra2 { get => _productJson.DescriptionExtra2; set => _productJson.DescriptionExtra2 = value; }
        public string DescriptionExtra3 { get => _productJson.DescriptionExtra3; set => _productJson.DescriptionExtra3 = value; }
        public string DescriptionExtra4 { get => _productJson.DescriptionExtra4; set => _productJson.DescriptionExtra4 = value; }
        public string ManufacturerName { get => _productJson.ManufacturerName; set => _productJson.ManufacturerName = value; }
        public int CategoryId { get => _productJson.CategoryId; set => _productJson.CategoryId = value; }
        public string[] Images { get => _productJson.Images; set => _productJson.Images = value; }
        public List<Feature> Features { get => _productJson.Features; set => _productJson.Features = value; }
        public AddProductParams() : base()
        {
            _productJson = new Entities.ProductJson();
        }

        /// <summary>
        /// Sets the storage, name and category only; all other product fields keep the defaults of
        /// a new ProductJson.
        /// </summary>
        public AddProductParams(string storageId, string name, int categoryId) : base()
        {
            _productJson = new Entities.ProductJson();
            StorageId = storageId;
            Name = name;
            CategoryId = categoryId;
        }
        public AddProductParams(string productId, string[] images, string storageId = "")
        {
            _productJson = new Entities.ProductJson();
            this.Id = productId;
            this.Images = images;
            // Only an exact empty string, which is the parameter's default, falls back to
            // ConfigCommon.DefaultStorageId; a null storageId is stored as null.
            if (storageId == string.Empty)
            {
                StorageId = ConfigCommon.DefaultStorageId;
            }
            else
            {
                StorageId = storageId;
            }
        }

        public override string ToJson()
        {
            _productJson.ToJson();
            // Reads the JSON key from the JsonProperty attribute on the base StorageId, so the key
            // name is defined in one place; Single throws if that attribute is missing or appears
            // more than once.
            string storageIdPropertyName = typeof(BaseLinkerRequestParams).GetProperty("StorageId")
                .GetCustomAttributes(typeof(JsonPropertyAttribute), false)
                .Where(x => x is JsonPropertyAttribute)
                .Select(x => ((JsonPropertyAttribute)x).PropertyName)
                .Single();

            // Serializes the wrapped ProductJson, not this object, so the product keys come from
            // ProductJson's own JSON attributes.
            var o = Newtonsoft.Json.Linq.JObject.Parse(JsonConvert.SerializeObject(_productJson));
            // AddFirst puts the storage id ahead of the product fields in the resulting object.
            o.AddFirst(new Newtonsoft.Json.Linq.JProperty(storageIdPropertyName, StorageId));

            // JToken.ToString() writes indented JSON.
            return o.ToString();
        }
    }
}
