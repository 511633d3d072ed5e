/*
 * Wraps a batch of ProductUpdatePrice entries for one storage under the products key. The array
 * reference is stored as passed, so later changes by the caller still reach the request.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Parameters.Products.Update;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products
{
    public class UpdateProductsPricesParams : BaseLinkerRequestParams
    {
        [JsonProperty(PropertyName = "products")]
        public ProductUpdatePrice[] Products { get; set; }

        public UpdateProductsPricesParams(ProductUpdatePrice[] productsToUpdate, string storageId)
        {
            Products = productsToUpdate;
            StorageId = storageId;
        }
    }
}
