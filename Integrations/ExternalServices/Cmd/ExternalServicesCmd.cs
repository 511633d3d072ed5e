/*
 * Exposes the two document API calls. Each call hands its parameter object and the config given to
 * the constructor to the inherited ExecuteRequest, which builds and posts the request. The raw
 * RestSharp response is returned, or null when the config has no URL.
 */
using GALBEVIA.Integrations.ExternalServices.Enties.Parameters;
using GALBEVIA.Integrations.ExternalServices.Interface;
using GALBEVIA.Integrations.ExternalServices.Model;
using RestSharp;

namespace GALBEVIA.Integrations.ExternalServices.Cmd
{
    /// <summary>
    /// Klasa Komend do usługi Egzternal Api
    /// </summary>
    public class ExternalServicesCmd : ExternalServicesCommandExecuter, IExternalServicesCmd
    {
        /// <summary>
        /// Konfiguracja usługi
        /// </summary>
        private ExternalServicesConfig _config { get; set; }

        public IRestResponse GetPDFDocument(GetPDFDocumentParams param)
        {
           return ExecuteRequest(param, _config);
        }

        public IRestResponse ConvertHTMLToPDF(ConvertHTMLToPDFParams param)
        {
            return ExecuteRequest(param, _config);
        }

        public ExternalServicesCmd(ExternalServicesConfig config)
        {
            _config = config;

        }
    }
}
