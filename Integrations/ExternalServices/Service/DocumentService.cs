/*
 * Converts HTML into PDF bytes through the external API. Stored documents are served by first
 * fetching their HTML and then sending it through the same conversion. Configuration comes either
 * from stored values or from the caller. Each conversion builds a fresh command object. A missing
 * URL, a non-OK status, or content that deserializes to nothing all come back as null rather than
 * as an exception.
 */
using SelroTro.Zwrotnica;
using Newtonsoft.Json;
using GALBEVIA.Integrations.ExternalServices.Cmd;
using GALBEVIA.Integrations.ExternalServices.Enties.Parameters;
using GALBEVIA.Integrations.ExternalServices.Enties.Responses;
using GALBEVIA.Integrations.ExternalServices.Interface;
using GALBEVIA.Integrations.ExternalServices.Model;
using RestSharp;
using System.Net;

namespace GALBEVIA.Integrations.ExternalServices.Service
{
    /// <summary>
    /// Serwis do obsługi dokumentów eksternalnych zewnętrznych
    /// </summary>
    public class DocumentService : IDocumentService
    {
        /// <summary>
        /// Konfiguracja dla usługi
        /// </summary>
        private ExternalServicesConfig _config { get; set; }

        private ZWInne _zw { get; set; }

        /// <summary>
        /// Konwertowanie Html do PDF
        /// </summary>
        /// <param name="html"></param>
        /// <returns>Zwraca tablice bajtów będącą dokumentem PDF</returns>
        public byte[] ConvertHtmlToPDF(string html)
        {
            ExternalServicesCmd cmd = new ExternalServicesCmd(_config);
            ConvertHTMLToPDFParams param = new ConvertHTMLToPDFParams(html);
            IRestResponse response = cmd.ConvertHTMLToPDF(param);
            // A null response means the config has no URL. Transport failures show up as a non-OK
            // status, because Execute does not throw for them.
            if(response == null || response.StatusCode != HttpStatusCode.OK)
            {
                return null;
            }
            // Newtonsoft decodes the Base64 string under "pdf" into the byte array. Empty content
            // deserializes to null.
            ConvertHTMLToPDFResponse pdfResponse = JsonConvert.DeserializeObject<ConvertHTMLToPDFResponse>(response.Content);
            if(pdfResponse == null)
            {
                return null;
            }
            // This can still be null when the response has no "pdf" key.
            return pdfResponse.Pdf;
        }

        /// <summary>
        /// Pobieranie dokumentu Pdf
        /// </summary>
        /// <param name="documentId"> Identyfikator (NAG_Id)  dokumentu </param>
        /// <returns> Zwraca tablice bajtów będącą dokumentem PDF</returns>
        public byte[] GetPDFDocument(string documentId)
        {
            // The id only selects the HTML, and the PDF comes from the conversion call. Null HTML
            // leaves the compressed field unset, but the request is still sent.
            var html = _zw.GetHtml(documentId);

            return ConvertHtmlToPDF(html);

        }

        public string GetDocumentNumber(string documentId)
        {
            return _zw.GetDocumentNumber(documentId);
        }

        public DocumentService()
        {
            _zw = new ZWInne();


            var configValues = _zw.ReturnEksternalServicesConfig();

            // The stored values are read in reverse order: index 2 is the URL, index 1 is motonet,
            // and index 0 is fiks.
            _config = new ExternalServicesConfig(configValues[2], configValues[1], configValues[0]);
        }

        public DocumentService(ExternalServicesConfig config)
        {
            // The instance is still created here because GetPDFDocument and GetDocumentNumber
            // depend on it.
            _zw = new ZWInne();

            _config = config;
        }



    }
}
