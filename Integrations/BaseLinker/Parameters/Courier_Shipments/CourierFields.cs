/*
 * Holds one id/value pair for a courier form field, and the pair serialises itself to JSON through
 * IToJson.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Interface;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class CourierFields : IToJson
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }

        /// <summary>
        /// Calls JsonConvert with no settings passed, so the output object has the keys id and
        /// value.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
