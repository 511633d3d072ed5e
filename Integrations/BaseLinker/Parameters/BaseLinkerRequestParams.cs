/*
 * Base for storage-bound request parameters, serialized by ToJson into the parameters field that
 * CommandExecuter sends.
 */
using GALBEVIA.Integrations.BaseLinker.Interface;
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters
{
    public abstract class BaseLinkerRequestParams : IBaseRequestParams, IToJson
    {
        /// <summary>
        /// Required.Always makes serializing throw when StorageId is null.
        /// </summary>
        [JsonProperty(PropertyName = "storage_id", Required = Required.Always)]
        public virtual string StorageId { get; set; }

        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
       
    }
}
