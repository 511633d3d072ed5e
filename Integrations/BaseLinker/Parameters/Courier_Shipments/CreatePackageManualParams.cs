/*
 * Parameters for registering a package by hand: the order id, courier code, package number and
 * pickup date.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class CreatePackageManualParams
    {
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

        [JsonProperty(PropertyName = "courier_code")]
        public string CourierCode { get; set; }

        [JsonProperty(PropertyName = "package_number")]
        public string PackageNumber { get; set; }

        /// <summary>
        /// PickupDate is a plain int, not a DateTime, so callers supply the already-encoded number
        /// and no converter runs.
        /// </summary>
        [JsonProperty(PropertyName = "pickup_date")]
        public int PickupDate { get; set; }
    }
}
