/*
 * Request parameters for the GetPdfDocument endpoint. The body is the base partner JSON with the
 * document id appended under the key taken from the JsonProperty attribute of DocumentId, which is
 * "Id".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GALBEVIA.Integrations.ExternalServices.Model;
using System.Linq;

namespace GALBEVIA.Integrations.ExternalServices.Enties.Parameters
{
    /// <summary>
    /// Parametry zapytania  do metody ExternalApi GetPDfDOcument
    /// </summary>
    public class GetPDFDocumentParams : ExternalServicesExecuteRequestParams
    {
        /// <summary>
        /// Nazwa metody do wywołania
        /// </summary>
        [JsonIgnore]
        public override string ApiMethodName
        {
            get
            {
                return "Document/GetPdfDocument";
            }
        }

        /// <summary>
        /// Id dokumentu
        /// </summary>
        [JsonProperty(PropertyName = "Id", Required = Required.Always)]
        public string DocumentId { get; set; }

        /// <summary>
        /// documentId is not checked here. A null value makes the base serialization throw, because
        /// the property is marked Required.Always.
        /// </summary>
        public GetPDFDocumentParams(Partner contractor, string documentId)
        {
            Partner = contractor;
            DocumentId = documentId;
        }

        /// <summary>
        /// Konwertuje obiekt do formatu Json
        /// </summary>
        /// <returns>Json jako string</returns>
        public override string ToJson()
        {
            if (BusinessPartner == null)
            {
                BusinessPartner = new BusinessPartner();
            }
            // An empty Partner makes the base emit "motonet" and "fiks" as nulls instead of
            // leaving them out.
            if (Partner == null)
            {
                Partner = new Partner();
            }
            // The round trip through an untyped object drops the base output's indentation before
            // the JSON is parsed again.
            string compactJson = JsonConvert.SerializeObject(JsonConvert.DeserializeObject(base.ToJson()));
            JObject jObject = JObject.Parse(compactJson);

            // Reading the name from the attribute keeps this key in step with the attribute.
            // Single throws unless exactly one JsonProperty attribute is present.
            string documentIdParamName = typeof(GetPDFDocumentParams).GetProperty("DocumentId").GetCustomAttributes(typeof(JsonPropertyAttribute), false).
                Where(x => x is JsonPropertyAttribute).Select(x => ((JsonPropertyAttribute)x).PropertyName).Single();

            // Example result: {"motonetPH":…,"fiksPH":…,"motonet":null,"fiks":null,"Id":"123"}.
            // Add throws if the key already exists.
            jObject.Add(documentIdParamName, DocumentId);

            return jObject.ToString();
        }
    }
}
