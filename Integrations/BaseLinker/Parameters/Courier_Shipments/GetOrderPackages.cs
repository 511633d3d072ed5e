/*
 * Holds the single order id whose packages are requested, sent as order_id.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class GetOrderPackages
    {
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }
    }
}
