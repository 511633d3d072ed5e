/*
 * Names the order whose payment history is wanted and says whether the full history is requested;
 * both are non-nullable and always serialised.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class GetOrderPaymentsHistoryParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

        [JsonProperty(PropertyName = "show_full_history")]
        public bool ShowFullHistory { get; set; }
    }
}
