using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GALBEVIA.Integrations.ExternalServices.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GALBEVIA.Integrations.ExternalServices.Enties.Parameters
{
    /// <summary>
    /// Parametry zapytania  do metody ExternalApi ConvertHTMLToPDF
    /// </summary>
    public class ConvertHTMLToPDFParams : ExternalServicesExecuteRequestParams
    {
        /// <summary>
        /// Nazwa metody do wywołania
        /// </summary>
        [JsonIgnore]
        public override string ApiMethodName
        {
            get
            {
                return "Document/ConvertHTMLToPDF";
            }
        }

        [JsonIgnore]
        string _html { get; set; }

        /// <summary>
        /// Html skompresowany za pomocą Gzip'a
        /// </summary>
        [JsonProperty(PropertyName = "html")]
        public string CompressedHtml { get; set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="html">Html do konwersji</param>
        public ConvertHTMLToPDFParams(string html)
        {
            _html = html;
            if(_html != null)
            {
            // A null html leaves CompressedHtml null, and the request then carries "html": null.
            CompressedHtml = Compress(_html);
            }
        }

        /// <summary>
        /// Kompresuje tekst GZipem i konwertuje kompresowaną postać na Base64
        /// </summary>
        /// <param name="s"> Tekst do skompresowania i zconwertowania </param>
        /// <returns> Skompresowany tekst </returns>
        string Compress(string s)
        {
            try
            {
                var bytes = Encoding.UTF8.GetBytes(s);

                using (var output = new MemoryStream())
                using (var input = new MemoryStream(bytes))
                {
                    // The GZip stream must be disposed before output.ToArray(), because disposal
                    // writes the remaining compressed data and the gzip footer.
                    using (var gs = new GZipStream(output, CompressionMode.Compress))
                    {
                        input.CopyTo(gs);
                    }

                    // The result is Base64 text of the gzip bytes, so it can be sent as a JSON
                    // string.
                    return Convert.ToBase64String(output.ToArray());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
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
            // Partner is cleared, so only the BusinessPartner numbers (as motonetPH and fiksPH)
            // plus "html" are sent.
            Partner = null;
            string compactJson=  JsonConvert.SerializeObject(JsonConvert.DeserializeObject(base.ToJson()));
            JObject jObject = JObject.Parse(compactJson);

            // The key name is read from the JsonProperty attribute on CompressedHtml, so renaming
            // that attribute changes the sent key with it.
            string PDFHTMLParamName = typeof(ConvertHTMLToPDFParams).GetProperty("CompressedHtml").GetCustomAttributes(typeof(JsonPropertyAttribute), false).
                Where(x => x is JsonPropertyAttribute).Select(x => ((JsonPropertyAttribute)x).PropertyName).Single();

            // JObject.Add throws if the key already exists, so base.ToJson must never emit "html".
            jObject.Add(PDFHTMLParamName, CompressedHtml);

            return jObject.ToString();
        }

    }
}
