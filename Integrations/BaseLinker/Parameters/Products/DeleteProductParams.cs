/*
 * Names one product to delete; the constructor sets both the inherited storage id and the
 * product_id.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products
{
    public class DeleteProductParams : BaseLinkerRequestParams
    {
        [JsonProperty(PropertyName = "product_id")]
        public string product_id { get; set; }
        public DeleteProductParams(string storage_id, string product_id) : base()
        {
            this.StorageId = storage_id;
            this.product_id = product_id;
        }
    }
}
