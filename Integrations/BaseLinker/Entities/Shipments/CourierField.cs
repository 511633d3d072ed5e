using System.Collections.Generic;
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Entities.Shipments
{
    /// <summary>
    /// Describes one form field the courier needs before a package is created. Options and
    /// ShowField are null when the service does not send them, so check them before use. Options is
    /// filled only for select and multi_select fields. ShowField is filled only when the field
    /// depends on another. Value is ignored for function fields, and Function is the only part used
    /// for those.
    /// </summary>
    public class CourierField
    {
        /// <summary>
        /// Field ID, e.g. "sendingMethod"
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        /// <summary>
        /// Field name, e.g. "Sending method"
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        /// <summary>
        /// Type of field; below all currently available Types with examples are listed
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string FieldType { get; set; }
        /// <summary>
        /// Field description (sometimes empty), e.g. "type of courier order"
        /// </summary>
        [JsonProperty(PropertyName = "desc")]
        public string Description { get; set; }
        /// <summary>
        /// This parameter is returned in case of field types "select" - (key/value pairs to choose from in eg dropdown, json parameters) and "multi_select" - (the same as in 'options' parameter, but as json); see below for details
        /// </summary>
        [JsonProperty(PropertyName = "options")]
        public Dictionary<string, string> Options { get; set; }
        /// <summary>
        /// In case of a field dependency (other field must meet some conditions to display the field), the 'show_field' parameter is returned indicating dependency details (in json properties: 'fieldId', 'condition', 'value', see below section 4) below); please note, that the require
        /// </summary>
        [JsonProperty(PropertyName = "show_field")]
        public Dictionary<string, object> ShowField { get; set; }
        /// <summary>
        /// Text to insert into the field (ignored in case of 'function')
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
        /// <summary>
        /// Returned in case of the field being a function; it must be called with the parameters returned in response of calling getCourierServices
        /// </summary>
        [JsonProperty(PropertyName = "function")]
        public string Function { get; set; }
    }
}
