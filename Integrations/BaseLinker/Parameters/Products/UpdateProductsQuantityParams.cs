/*
 * Sends a batch of stock changes as a products array in which each entry is a bare list of values,
 * not an object. The constructor never sets StorageId, so it must be assigned before ToJson.
 * ToJson builds the body by hand with the storage id first.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GALBEVIA.Integrations.BaseLinker.Parameters.Products.Update;
using System;
using System.Collections.Generic;
using System.Linq;


namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products
{
    public class UpdateProductsQuantityParams : BaseLinkerRequestParams
    {
        [JsonProperty(PropertyName = "products")]
        public ProductUpdateQuantity[] products { get; set; }

        public UpdateProductsQuantityParams(ICollection<ProductUpdateQuantity> products)
        {
            // ToArray copies the collection, so later edits to the source do not change this
            // request; a null collection throws.
            this.products = products.ToArray<ProductUpdateQuantity>();
            
        }

        public override string ToJson()
        {
            // Each entry becomes its property values in declaration order, so
            // ProductUpdateQuantity("123", 456, 10) becomes ["123", 456, 10].
            var productValues = JArray
                .FromObject(this.products)
                .Select(x => x.Values().ToList())
                .ToList();

            var o = new JObject();

            string storageIdPropertyName = typeof(BaseLinkerRequestParams).GetProperty("StorageId")
                .GetCustomAttributes(typeof(JsonPropertyAttribute), false)
                .Where(x => x is JsonPropertyAttribute)
                .Select(x => ((JsonPropertyAttribute)x).PropertyName)
                .Single();
            o.AddFirst(new Newtonsoft.Json.Linq.JProperty(storageIdPropertyName, StorageId));
            o.Add("products", JToken.FromObject(productValues));     
         
            // Serializing the JObject produces compact JSON, unlike the indented o.ToString() used
            // in the other params.
            return JsonConvert.SerializeObject(o);
        }
    }
}
