using Newtonsoft.Json;
using System.IO.Compression;

namespace GALBEVIA.Integrations.ExternalServices.Enties.Responses
{
    /// <summary>
    /// Odpowiedź z Integracji zwierająca Pdf zserializowany 
    /// </summary>
    public class ConvertHTMLToPDFResponse
    {
        /// <summary>
        /// pdf przesyłany jako Base64
        /// </summary>
        [JsonProperty(PropertyName = "pdf")]
        public byte[] Pdf { get; set; }
    }
}
