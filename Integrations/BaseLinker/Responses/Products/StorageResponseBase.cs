/*
 * Reply to getStoragesList; on SUCCESS, CommandExecuter copies the methods of storages[0] into
 * ConfigCommon.AvaiableMethods.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;

namespace GALBEVIA.Integrations.BaseLinker.Responses.Products
{
    #region Base
    /// <summary>
    /// Base
    /// </summary>
    public class StorageResponseBase : Response.ResponseBase
    {
        [JsonProperty(PropertyName = "storages")]
        public Storage[] storages { get; set; }
    }
    #endregion
}
