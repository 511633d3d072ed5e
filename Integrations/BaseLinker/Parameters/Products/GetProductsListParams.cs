/*
 * Builds the products-list request as one flat JSON object: the filter_ keys from a Filters
 * instance, then the storage id, then an optional page. ToJson assembles this body by hand instead
 * of serializing the object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using System;
using System.Linq;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products
{
    public class GetProductsListParams : BaseLinkerRequestParams
    {
       public Filters filter { get; set; }

        public int? page { get; set; }

        public GetProductsListParams(string storage_id = null, int? page = null, Filters filter = null) : base()
        {
            // Both null and empty fall back to ConfigCommon.DefaultStorageId.
            if (string.IsNullOrEmpty(storage_id))
            {
                storage_id = ConfigCommon.DefaultStorageId;
            }
            StorageId = storage_id;
            this.page = page;
            this.filter = filter;
        }
    
        public override string ToJson()
        {
            // A missing filter is replaced by an empty Filters and stored on this object, so
            // parsing always starts from a valid JSON object.
            if (this.filter == null)
            {
                this.filter = new Filters();
            }
            var o = Newtonsoft.Json.Linq.JObject.Parse(JsonConvert.SerializeObject(this.filter));

            string storageIdPropertyName = typeof(BaseLinkerRequestParams).GetProperty("StorageId")
                .GetCustomAttributes(typeof(JsonPropertyAttribute), false)
                .Where(x => x is JsonPropertyAttribute)
                .Select(x => ((JsonPropertyAttribute)x).PropertyName)
                .Single();
            // Add appends the storage id after the filter keys.
            o.Add(storageIdPropertyName, StorageId);

            // The page key is written only when page has a value, so it is absent rather than
            // null.
            if(page.HasValue)
                o.Add("page", page);

            return o.ToString();
        }
    }
}
