using Newtonsoft.Json;
using GALBEVIA.Integrations.ExternalServices.Domain.Interface;


namespace GALBEVIA.Integrations.ExternalServices.Model
{
    /// <summary>
    /// Klasa bazowa reprezentująca Motonet i numer Fiks oraz metode Konwersji do Jsona
    /// </summary>
    public abstract class MotonetFiksBase : IToJson
    {
        /// <summary>
        /// Numer Motonetu
        /// </summary>
        [JsonProperty(PropertyName = "motonet")]
        public virtual string MotonetNumber { get; set; }
        /// <summary>
        /// Numer Fiks-a
        /// </summary>
        [JsonProperty(PropertyName = "fiks")]
        public virtual string FiksNumber { get; set; }

        /// <summary>
        /// Konwertuje obiekt do formatu Json
        /// </summary>
        /// <returns>Json jako string</returns>
        public virtual string ToJson()
        { 
                // Serializes with the JSON names "motonet" and "fiks". Unset numbers are written
                // as null, not omitted.
                return JsonConvert.SerializeObject(this);
        }
    }



}
