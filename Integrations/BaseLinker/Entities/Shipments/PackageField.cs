/*
 * Deserialises a package field object from JSON, mapping the keys id, name and type onto string
 * properties, with type landing in FieldType.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Entities.Shipments
{
    public class PackageField
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        [JsonProperty(PropertyName = "type")]
        public string FieldType { get; set; }
    }
}
