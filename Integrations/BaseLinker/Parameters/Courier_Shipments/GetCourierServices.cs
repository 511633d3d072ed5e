/*
 * Parameters for a courier services query: courier code, package number, account id, plus untyped
 * fields and packages that serialise in whatever shape the caller assigns.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class GetCourierServices
    {

        [JsonProperty(PropertyName = "courier_code")]
        public string CourierCode { get; set; }

        [JsonProperty(PropertyName = "package_number")]
        public string PackageNumber { get; set; }

        /// <summary>
        /// AccountId is non-nullable, so it is always written, as 0 if it was never set.
        /// </summary>
        [JsonProperty(PropertyName = "account_id")]
        public int AccountId { get; set; }

        [JsonProperty(PropertyName = "fields")]
        public object Fields { get; set; }

        [JsonProperty(PropertyName = "packages")]
        public object Packages { get; set; }
    }

    
}
