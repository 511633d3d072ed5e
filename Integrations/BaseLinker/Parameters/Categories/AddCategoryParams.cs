/*
 * Builds the request body for adding a category: the constructor fills the storage, name, optional
 * category id and parent id, and serialisation writes them under snake_case keys.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Categories
{
    public class AddCategoryParams : BaseLinkerRequestParams
    {
        [JsonProperty(PropertyName = "category_id")]
        public int? category_id { get; set; }

        /// <summary>
        /// Required.DisallowNull makes Newtonsoft throw JsonSerializationException if name is null
        /// when this object is serialised.
        /// </summary>
        [JsonProperty(PropertyName = "name", Required = Required.DisallowNull)]
        public string name { get; set; }

        [JsonProperty(PropertyName = "parent_id", Required = Required.DisallowNull)]
        public int parent_id { get; set; }

        /// <summary>
        /// parentId defaults to 0 and categoryId to null, so new AddCategoryParams(s, "Shoes")
        /// carries parent_id 0.
        /// </summary>
        public AddCategoryParams(string storageId, string name, int? categoryId = null, int parentId = 0)
        {
            StorageId = storageId;
            this.name = name;
            this.category_id = categoryId;
            this.parent_id = parentId;
        }
    }
}
