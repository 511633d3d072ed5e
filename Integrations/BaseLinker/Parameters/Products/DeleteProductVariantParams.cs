/*
 * Names one variant to delete by storage, parent product and variant id. The constructor fills all
 * three, with the storage id going to the inherited StorageId.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products
{
    public class DeleteProductVariantParams : BaseLinkerRequestParams
    {
        [JsonProperty(PropertyName = "product_id")]
        public string product_id { get; set; }
        [JsonProperty(PropertyName = "variant_id")]
        public string variant_id { get; set; }
        public DeleteProductVariantParams(string storage_id, string product_id, string variant_id) : base()
        {
            this.StorageId = storage_id;
            this.product_id = product_id;
            this.variant_id = variant_id;
        }
    }
}
