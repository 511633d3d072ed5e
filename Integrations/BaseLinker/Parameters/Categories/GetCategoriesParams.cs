/*
 * Request parameters for listing categories, carrying only the storage id set in the constructor.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Categories
{
    public class GetCategoriesParams : BaseLinkerRequestParams
    {
        public GetCategoriesParams(string storageId)
        {
            StorageId = storageId;
        }
    }
}
