/*
 * Holds the courier code whose form fields are requested, serialised as courier_code.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class GetCourierFieldsParams
    {
        [JsonProperty(PropertyName = "courier_code")]
        public string CourierCode { get; set; }
    }
}
