/*
 * Holds the phone number used to look up orders, sent under the phone key.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class GetOrdersByPhoneParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }
    }
}
