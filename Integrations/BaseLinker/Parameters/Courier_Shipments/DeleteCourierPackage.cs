/*
 * Parameters that identify a courier package to delete by package id and package number, with an
 * optional force flag.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class DeleteCourierPackage
    {

        [JsonProperty(PropertyName = "courier_code")]
        public string CourierCode { get; set; }

        [JsonProperty(PropertyName = "package_id")]
        public int PackageId { get; set; }

        [JsonProperty(PropertyName = "package_number")]
        public string PackageNumber { get; set; }

        /// <summary>
        /// ForceDelete is nullable, so leaving it unset gives null rather than false.
        /// </summary>
        [JsonProperty(PropertyName = "force_delete")]
        public bool? ForceDelete { get; set; }
    }
}
