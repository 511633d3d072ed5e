/*
 * Records a payment on an order: the amount paid, the payment date and a comment, each written
 * under its snake_case key.
 */
using System;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class SetOrderPaymentParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

        /// <summary>
        /// decimal keeps the amount exact, so 19.99 stays 19.99 with no binary rounding.
        /// </summary>
        [JsonProperty(PropertyName = "payment_done")]
        public decimal PaymentDone { get; set; }

        /// <summary>
        /// Non-nullable and passed through UnixDateTimeConverter; if left unset, the converter
        /// receives default(DateTime).
        /// </summary>
        [JsonProperty(PropertyName = "payment_date")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime PaymentDate { get; set; }

        [JsonProperty(PropertyName = "payment_comment")]
        public string PaymentComment { get; set; }
    }
}
