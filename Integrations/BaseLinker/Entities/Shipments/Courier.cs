using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Entities.Shipments
{
    /// <summary>
    /// Carries one courier entry from the service's answer. Code is the key other shipment calls
    /// use to name this courier.
    /// </summary>
    public class Courier
    {
        /// <summary>
        /// Courier identifier
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }
        /// <summary>
        /// Name of courier
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }

}
