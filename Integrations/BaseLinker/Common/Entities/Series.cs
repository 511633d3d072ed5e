using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    /// <summary>
    /// Numbering series; SeriesType holds the type string as sent.
    /// </summary>
    public class Series
    {
        /// <summary>
        /// ID serii
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }
        /// <summary>
        /// Typ numeracji - prices lub invoices
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string SeriesType { get; set; }
        /// <summary>
        /// Nazwa numeracji
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        /// <summary>
        /// Format numeracji
        /// </summary>
        [JsonProperty(PropertyName = "format")]
        public string Format { get; set; }
    }
}
