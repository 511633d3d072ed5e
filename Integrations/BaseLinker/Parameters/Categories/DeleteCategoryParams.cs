/*
 * Request parameters naming the storage and the category to delete; the constructor sets both, and
 * category_id is a plain int, so it is always written.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Categories
{
    public class DeleteCategoryParams : BaseLinkerRequestParams
    {
        [JsonProperty(PropertyName = "category_id")]
        public int category_id { get; set; }

        public DeleteCategoryParams(string storageId, int categoryId)
        {
            StorageId = storageId;
            this.category_id = categoryId;
        }
    }
}
