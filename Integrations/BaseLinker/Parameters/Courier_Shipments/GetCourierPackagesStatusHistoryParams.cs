/*
 * Carries the package ids as an untyped object, serialised as whatever collection the caller
 * assigns.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class GetCourierPackagesStatusHistoryParams
    {
        [JsonProperty(PropertyName = "package_ids")]
        public object PackageIds { get; set; }
    }
}
