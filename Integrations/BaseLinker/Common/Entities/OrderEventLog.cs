/*
 * Maps one BaseLinker order log entry from JSON (log_id, order_id, log_type, object_id, date) onto
 * properties, reading the date through UnixDateTimeConverter, and formats the entry as one text
 * line for logging.
 */
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using GALBEVIA.Integrations.BaseLinker.Common.ExtensionMethods;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;
using System;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public class OrderEventLog
    {
        [JsonProperty(PropertyName = "log_id")]
        public int  Id { get; set; }

        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

        [JsonProperty(PropertyName = "log_type")]
        public OrderEventLogType LogType { get; set; }
        
        [JsonProperty(PropertyName = "object_id")]
        public int ObjectId { get; set; }

        [JsonProperty(PropertyName = "date")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime Date { get; set; }

        /// <summary>
        /// Date is printed twice: as received and after ToLocalTime. ToLocalTime treats a DateTime
        /// whose Kind is Unspecified as UTC and returns a Local one unchanged, so the two values
        /// differ only when the converter does not mark Date as Local.
        /// </summary>
        public override string ToString()
        {
            //@Date dostajemy w UTC, czego nie można zmienić ustawieniem serwisu baselinker,
            //wobec czego wypisujemy również czas lokalny komputera.
            return string.Format("Id={0}, DateOrignal={1}, LocalDate={2}, OrderId={3}, LogType={4}, ObjectId={5}",
                Id,
                Date,
                Date.ToLocalTime(),
                OrderId,
                LogType.GetString(),
                ObjectId);
        }
    }
}
