/*
 * Filters for a journal log query. Every member ignores null, so only the log types, last log id
 * or order id actually supplied reach the JSON.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class GetJournalListParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "last_log_id", NullValueHandling = NullValueHandling.Ignore)]
        public int? LastLogId { get; set; }


        /// <summary>
        /// The JSON key is logs_types, which differs from the property name.
        /// </summary>
        [JsonProperty(PropertyName = "logs_types", NullValueHandling = NullValueHandling.Ignore)]
        public int[] LogTypes { get; set; }


        [JsonProperty(PropertyName = "order_id", NullValueHandling = NullValueHandling.Ignore)]
        public int? OrderId { get; set; }


        public GetJournalListParams()
        {
        }

        /// <summary>
        /// Assigns all three exactly as given; for example, (new[] { 1 }, null, 5) writes
        /// logs_types and order_id and omits last_log_id.
        /// </summary>
        public GetJournalListParams(int[] logTypes, int? lastLogId, int? orderId)
        {
            LastLogId = lastLogId;
            OrderId = orderId;
            LogTypes = logTypes;
        }
    }
}
