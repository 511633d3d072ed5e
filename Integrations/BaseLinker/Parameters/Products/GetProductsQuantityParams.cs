/*
 * Requests stock quantities for one storage, optionally one page; unlike the price request, page
 * has no JsonProperty attribute.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products
{
    public class GetProductsQuantityParams : BaseLinkerRequestParams
    {
        public int? page { get; set; }
        public GetProductsQuantityParams(string storage_id, int? page)
        {
            this.StorageId = storage_id;       
            this.page = page;
        }
    }
}
