/*
 * Contract for posting one parameter object to the endpoint named by its ApiMethodName, using the
 * config's URL and business partner.
 */
using GALBEVIA.Integrations.ExternalServices.Enties.Parameters;
using GALBEVIA.Integrations.ExternalServices.Model;
using RestSharp;

namespace GALBEVIA.Integrations.ExternalServices.Interface
{
    /// <summary>
    /// Interfejs do klasy wykonującej polecenie API
    /// </summary>
    interface IExternalServicesExecuteCommand
    {
        IRestResponse ExecuteRequest(ExternalServicesExecuteRequestParams param, ExternalServicesConfig config);
    }
}
