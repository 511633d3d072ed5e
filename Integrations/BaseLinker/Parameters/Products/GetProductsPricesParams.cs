/*
 * Requests product prices for one storage, optionally one page at a time; the attribute drops the
 * page key from the JSON when page is null.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products
{
    public class GetProductsPricesParams: BaseLinkerRequestParams
    {      
        [JsonProperty(PropertyName = "page", NullValueHandling = NullValueHandling.Ignore)]
        public int? page { get; set; }

        public GetProductsPricesParams(string storage_id, int? page): base()
        {
            this.StorageId = storage_id;        
            this.page = page;
        }
    }
}
