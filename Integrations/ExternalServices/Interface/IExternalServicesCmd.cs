/*
 * Contract for the two document API calls, each returning the raw RestSharp response.
 */
using GALBEVIA.Integrations.ExternalServices.Enties.Parameters;
using RestSharp;

namespace GALBEVIA.Integrations.ExternalServices.Interface
{
    public interface IExternalServicesCmd
    {
        IRestResponse ConvertHTMLToPDF(ConvertHTMLToPDFParams param);

        IRestResponse GetPDFDocument(GetPDFDocumentParams param);
    }
}
