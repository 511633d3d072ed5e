/*
 * Identifies the package whose label is wanted by courier code, a nullable package id and a
 * package number.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class GetLabelParams
    {
        [JsonProperty(PropertyName = "courier_code")]
        public string CourierCode { get; set; }

        /// <summary>
        /// Nullable, so the id can stay unset when only the number is supplied.
        /// </summary>
        [JsonProperty(PropertyName = "package_id")]
        public int? PackageId { get; set; }

        [JsonProperty(PropertyName = "package_number")]
        public string PackageNumber { get; set; }
    }
}
