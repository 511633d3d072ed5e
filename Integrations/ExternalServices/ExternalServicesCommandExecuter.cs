/*
 * Sends one parameter object as a JSON POST to the base URL joined with the parameter's method
 * name, and returns the raw RestSharp response.
 */
using GALBEVIA.Integrations.ExternalServices.Enties.Parameters;
using GALBEVIA.Integrations.ExternalServices.Interface;
using GALBEVIA.Integrations.ExternalServices.Model;
using RestSharp;
using System;

namespace GALBEVIA.Integrations.ExternalServices
{
    public class ExternalServicesCommandExecuter : IExternalServicesExecuteCommand
    {
        public IRestResponse ExecuteRequest(ExternalServicesExecuteRequestParams param, ExternalServicesConfig config)
        {
            // The base class leaves ApiMethodName null, so each subclass must override it.
            if (String.IsNullOrWhiteSpace(param.ApiMethodName))
            {
                throw new ArgumentException($"Nie można wywołać polecenia API - brak nazwy zasobu ( brak nazwy metody Api do wywołania) w typie {param.GetType().FullName}", nameof(param.ApiMethodName));
            }
            // This is set before ToJson runs, so "motonetPH" and "fiksPH" come from the config
            // when the caller gave none.
            if(param.BusinessPartner == null)
            {
                param.BusinessPartner = config.BusinesPartner;
            }
            var url = config.ExternalServicesUrl;
            // A missing URL yields a null response instead of an exception, so callers must check
            // for null.
            if (url == null)
            {
                return null;
            }
            // For example, "{url}/Document/GetPdfDocument". The timeout is in milliseconds, so it
            // is 60 seconds.
            var client = new RestClient($"{url}/{param.ApiMethodName}");
            client.Timeout = 60000;
            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json");
            var body = param.ToJson();
            request.AddParameter("application/json", body, ParameterType.RequestBody);
            return client.Execute(request);
        }
    }
}
