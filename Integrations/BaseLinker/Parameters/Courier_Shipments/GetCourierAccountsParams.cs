/*
 * Holds the courier code whose accounts are requested, serialised under the courier_code key.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class GetCourierAccountsParams
    {
        [JsonProperty(PropertyName = "courier_code")]
        public string CourierCode { get; set; }
    }
}
