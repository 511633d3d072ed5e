/*
 * Requests full data for products given by integer id under the products key; the constructor
 * presets ConfigCommon.DefaultStorageId.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products
{
    public class GetProductsDataParams : BaseLinkerRequestParams
    {
        [JsonProperty(PropertyName = "products")]

        public int[] products_ids { get; set; }
        public GetProductsDataParams() : base()
        {
            StorageId = ConfigCommon.DefaultStorageId;
        }
    }
}
