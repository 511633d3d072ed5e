/*
 * Describes one payment history entry: the amounts paid before and after, the order total, the
 * currency, an external payment reference and a date, each bound to its snake_case JSON key.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Entities
{
    public class PaymentHistory
    {
        [JsonProperty(PropertyName = "paid_before")]
        public decimal PaidBefore { get; set; }

        [JsonProperty(PropertyName = "paid_after")]
        public decimal PaidAfter { get; set; }

        [JsonProperty(PropertyName = "total_price")]
        public decimal TotalPrice { get; set; }

        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }

        [JsonProperty(PropertyName = "external_payment_id")]
        public string ExternalPaymentId { get; set; }

        /// <summary>
        /// The date is handled by UnixDateTimeConverter, named here by its full namespace, instead
        /// of the default date handling.
        /// </summary>
        [JsonProperty(PropertyName = "date")]
        [Newtonsoft.Json.JsonConverter(typeof(Common.NewtonsSoftHack.UnixDateTimeConverter))]
        public System.DateTime Date { get; set; }
    }
}
