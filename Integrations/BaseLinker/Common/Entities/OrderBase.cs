using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;
using System;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    /// <summary>
    /// Holds the fields shared by every order shape; the three dates go through the Unix timestamp
    /// converter, so the JSON must carry numeric timestamps.
    /// </summary>
    public class OrderBase
    {
        /// <summary>
        /// ID zamówienia
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }
        /// <summary>
        /// ID statusu zamówienia
        /// </summary>
        [JsonProperty(PropertyName = "order_status_id")]
        public int OrderStatusId { get; set; }
        /// <summary>
        /// Data zatwierdzenia statusu zamówienia
        /// </summary>
        [JsonProperty(PropertyName = "date_in_status")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime DateInStatus { get; set; }
        /// <summary>
        /// Data złożenia zamówienia
        /// </summary>
        [JsonProperty(PropertyName = "date_add")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime DateAdd { get; set; }
    }
}
