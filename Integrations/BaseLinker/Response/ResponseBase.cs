/*
 * Minimal reply shape holding only the status string, which callers compare with Status.SUCCESS or
 * Status.ERROR.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Interface;

namespace GALBEVIA.Integrations.BaseLinker.Response
{
    public class ResponseBase : IResponseBase
    {
        [JsonProperty(PropertyName = "status")]
        public virtual string Status { get; set; }

        /// <summary>
        /// Parses raw content; empty content yields null.
        /// </summary>
        public static implicit operator ResponseBase(string responseContent)
        {
            return JsonConvert.DeserializeObject<ResponseBase>(responseContent);
        }
    }
}
