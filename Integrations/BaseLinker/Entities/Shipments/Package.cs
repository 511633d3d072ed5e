using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;
using System;

namespace GALBEVIA.Integrations.BaseLinker.Entities.Shipments
{
    /// <summary>
    /// Carries one package from the service's answer. TrackingStatusDate is read from Unix seconds
    /// by the project's converter. For example, 0 becomes the Unix epoch. TrackingStatus is read
    /// from its number into the TrackingStatus enum. A number with no named member still loads, as
    /// an unnamed enum value.
    /// </summary>
    public class Package
    {
        /// <summary>
        /// doc: package_id
        /// Identyfikator paczki w BaseLinker
        /// </summary>
        [JsonProperty(PropertyName = "package_id")]
        public int PackageId { get; set; }
        /// <summary>
        /// doc: courier_package_nr
        /// </summary>
        [JsonProperty(PropertyName = "courier_package_nr")]
        public string CourierPackageNr { get; set; }
        /// <summary>
        /// doc: courier_inner_number
        /// </summary>
        [JsonProperty(PropertyName = "courier_inner_number")]
        public string CourierInnerNumber { get; set; }
        /// <summary>
        /// doc: courier_code
        /// </summary>
        [JsonProperty(PropertyName = "courier_code")]
        public string CourierCode { get; set; }
        /// <summary>
        /// Filled by the service only for couriers outside its own list. Otherwise it is usually
        /// empty or null.
        /// </summary>
        [JsonProperty(PropertyName = "courier_other_name")]
        public string CourierOtherName { get; set; }
        /// <summary>
        /// doc: tracking_status_date
        /// Package status update time in Linux time format 
        /// </summary>
        [JsonProperty(PropertyName = "tracking_status_date")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime TrackingStatusDate { get; set; }
        /// <summary>
        /// doc: tracking_delivery_days
        /// The expected number of days for delivery
        /// </summary>
        [JsonProperty(PropertyName = "tracking_delivery_days")]
        public int TrackingDeliveryDays { get; set; }
        /// <summary>
        /// doc: tracking_status
        /// Package delivery status - see 9.1
        /// </summary>
        [JsonProperty(PropertyName = "tracking_status")]
        public TrackingStatus TrackingStatus { get; set; }
    }
}
