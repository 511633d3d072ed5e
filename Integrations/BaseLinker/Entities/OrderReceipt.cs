/*
 * Holds one receipt as read from JSON, with every property bound to its snake_case key through
 * JsonProperty, so Newtonsoft deserialisation fills the object directly.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;

namespace GALBEVIA.Integrations.BaseLinker.Entities
{
    public class OrderReceipt
    {
        [JsonProperty(PropertyName = "receipt_id")]
        public int ReceiptId { get; set; }

        [JsonProperty(PropertyName = "series_id")]
        public int SeriesId { get; set; }

        [JsonProperty(PropertyName = "receipt_full_nr")]
        public string ReceiptFullNr { get; set; }

        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

        /// <summary>
        /// date_add is read through UnixDateTimeConverter rather than Newtonsoft's default date
        /// parsing, and it lands in a non-nullable DateTime.
        /// </summary>
        [JsonProperty(PropertyName = "date_add")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public System.DateTime DateAdd { get; set; }

        [JsonProperty(PropertyName = "payment_method")]
        public string PaymentMethod { get; set; }

        [JsonProperty(PropertyName = "nip")]
        public string Nip { get; set; }

        /// <summary>
        /// Products stay untyped object entries, so Newtonsoft fills them with its generic JSON
        /// objects and callers have to inspect each entry themselves.
        /// </summary>
        [JsonProperty(PropertyName = "products")]
        public object[] Products { get; set; }
    }
}
