/*
 * Sets a receipt's number, date and printer error flag, keyed by the receipt id.
 */
using System;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class SetOrderReceiptParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "receipt_id")]
        public int ReceiptId { get; set; }

        [JsonProperty(PropertyName = "receipt_nr")]
        public string ReceiptNr { get; set; }

        /// <summary>
        /// Date goes through UnixDateTimeConverter; if it was never set, the converter receives
        /// default(DateTime).
        /// </summary>
        [JsonProperty(PropertyName = "date")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime Date { get; set; }

        /// <summary>
        /// A plain bool, so it is always sent and is false by default.
        /// </summary>
        [JsonProperty(PropertyName = "printer_error")]
        public bool PrinterError { get; set; }
    }
}
