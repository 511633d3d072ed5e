using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;
using System;

namespace GALBEVIA.Integrations.BaseLinker.Entities.Shipments
{
    /// <summary>
    /// This class implements response normalizator 'PackageHistory'
    /// 
    /// For details see: https://api.baselinker.com/api/json/getPackageHistory
    /// For details see: https://doc.baselinker.com/shipments_api/getPackageHistory.html
    /// 
    /// </summary>
    public class PackageHistory
    {
        /// <summary>
        /// doc: Package status update time in unix time format 
        /// </summary>
        [JsonProperty(PropertyName = "tracking_status_date")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime TrackingStatusDate { get; set; }
        /// <summary>
        /// doc: Status code given by the courier
        /// </summary>
        [JsonProperty(PropertyName = "courier_status_code")]
        public string CourierStatusCode { get; set; }
        /// <summary>
        /// doc: Package delivery status - see 9.1 
        /// </summary>
        [JsonProperty(PropertyName = "tracking_status")]
        public TrackingStatus TrackingStatus { get; set; }
    }
}
