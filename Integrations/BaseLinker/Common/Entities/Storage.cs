using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    /// <summary>
    /// Property names mirror the JSON keys in lower case.
    /// </summary>
    public class Storage
    {
        /// <summary>
        /// Identyfikator magazynu
        /// </summary>
        [JsonProperty(PropertyName = "storage_id")]
        public string storage_id { get; set; }
        /// <summary>
        /// Nazwa magazynu
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string name { get; set; }
        /// <summary>
        /// Tablica dostępnych metod DirectBasket dla magazynu (puste jeżeli magazyn service.baselinker.com jest nieaktywny)
        /// </summary>
        [JsonProperty(PropertyName = "methods")]
        public string[] methods { get; set; }
    }
}
