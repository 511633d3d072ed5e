using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Response;

namespace GALBEVIA.Integrations.BaseLinker.Responses.Categories
{
    #region Base
    /// <summary>
    /// Base
    /// </summary>
    public class CategoriesResponseBase : ResponseBase
    {
        [JsonProperty(PropertyName = "storage_id")]
        public virtual string storage_id { get; set; }
    }

    #endregion

    #region AddCategory

    /// <summary>
    /// category_id stays 0 when the reply is an error, since the field is then absent.
    /// </summary>
    public class AddCategoryResponse : CategoriesResponseBase
    {
        /// <summary>
        /// In case of successful execution of the request, the category_id parameter will be returned. 
        /// It contains the identifier of the added category in the category list.
        /// </summary>
        [JsonProperty(PropertyName = "category_id")]
        public int category_id { get; set; }
    }

    #endregion

    #region GetCategoryList

    public class GetCategoriesResponse : CategoriesResponseBase
    {
        /// <summary>
        /// The converter also accepts a single category object, so categories is an array in both
        /// cases.
        /// </summary>
        [JsonProperty(PropertyName = "categories")]
        [JsonConverter(typeof(ObjectToArrayConverter<Category>))]
        public Category[] categories { get; set; }
        /// <summary>
        /// Never read from the reply and never written by ToJson, so it holds only what code
        /// assigns.
        /// </summary>
        [JsonIgnore]
        public string ErroreMessage { get; set; }
       

        /// <summary>
        /// Serializes categories together with the inherited status and storage_id. ErroreMessage
        /// is excluded.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    #endregion
}
