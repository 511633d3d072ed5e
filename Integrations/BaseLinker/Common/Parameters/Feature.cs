/*
 * Name/value pair serialized under the JSON keys "name" and "value". The empty constructor lets
 * Json.NET create it before filling the properties.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Common.Parameters
{
    public class Feature
    {
        [JsonProperty(PropertyName = "name")]
        public string name { get; set; }

        [JsonProperty(PropertyName = "value")]
        public string value { get; set; }


        public Feature()
        {

        }

        public Feature(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
