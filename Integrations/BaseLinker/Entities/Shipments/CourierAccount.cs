using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Entities.Shipments
{
    /// <summary>
    /// Carries one courier account from the service's answer. Its numeric Id tells apart several
    /// accounts of the same courier.
    /// </summary>
    public class CourierAccount
    {
        /// <summary>
        /// Courier's account identifier 
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }
        /// <summary>
        /// Name of courier account (set by the user in the Baselinker panel)
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
