/*
 * Looks up a receipt by receipt id and/or order id; both are nullable, so either can be left
 * unset.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class GetReceiptParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "receipt_id")]
        public int? ReceiptId { get; set; }


        [JsonProperty(PropertyName = "order_id")]
        public int? OrderId { get; set; }
    }
}
