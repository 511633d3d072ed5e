/*
 * Sends commands to the BaseLinker service as multipart POST forms carrying the token from
 * ConfigCommon, the method name and a JSON parameters field. ExecuteRequest refuses to send until
 * the config is loaded and lets through only names found in ConfigCommon.AvaiableMethods. Any
 * other name is routed to ExecuteRequestFirstConfig, which sends only getStoragesList and, on
 * success, fills that shared list. So getStoragesList must succeed before other methods can go out
 * through ExecuteRequest. ExecuteOrderRequest skips both checks.
 */
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Interface;
using GALBEVIA.Integrations.BaseLinker.Parameters;
using GALBEVIA.Integrations.BaseLinker.Responses;
using GALBEVIA.Integrations.BaseLinker.Responses.Products;
using Newtonsoft.Json;
using RestSharp;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Integrations.BaseLinker
{
    public class CommandExecuter : IExecuteCommand
    {
        public IRestResponse ExecuteRequest(BaseLinkerRequestParams param, string apiMethodName)
        {          
            if (!ConfigCommon.Loaded)
                return new NoConfigLoadedRespose();
            // Unlisted names, including every name while the list is still empty, go to the
            // first-config path, which returns null for anything but getStoragesList.
            if (!ConfigCommon.AvaiableMethods.Any(amn => amn == apiMethodName))
                return ExecuteRequestFirstConfig(param, apiMethodName);
  
            var client = new RestClient(ConfigCommon.BaseUrl);           
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            request.AlwaysMultipartFormData = true;
         
            request.AddParameter("token", ConfigCommon.Token)
                   .AddParameter("method", apiMethodName);
            // A null parameter object is sent as an empty JSON object.
            if (param == null)
            {
                request.AddParameter("parameters", "{}");
            }
            else
            {
                request.AddParameter("parameters", param.ToJson());
            }
          
            return client.Execute(request);
        }

        private IRestResponse ExecuteRequestFirstConfig(BaseLinkerRequestParams param, string apiMethodName)
        {
            if (apiMethodName != "getStoragesList")
                return null;
            var client = new RestClient(ConfigCommon.BaseUrl);
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            request.AlwaysMultipartFormData = true;

            request.AddParameter("token", ConfigCommon.Token)
                   .AddParameter("method", apiMethodName);
            if (param == null)
            {
                request.AddParameter("parameters", "{}");
            }
            else
            {
                request.AddParameter("parameters", param.ToJson());
            }
            var response = client.Execute(request);
            var storageResponse = JsonConvert.DeserializeObject<StorageResponseBase>(response.Content);
            // The null-conditional check means content that deserializes to null leaves the method
            // list untouched, and the raw response is still returned.
            if (storageResponse?.Status == Status.SUCCESS)
            {
                // The list is replaced, not merged, with the methods of the first storage;
                // getStoragesList is added back so later calls to it pass the check in
                // ExecuteRequest.
                ConfigCommon.AvaiableMethods.Clear();
                ConfigCommon.AvaiableMethods.AddRange(storageResponse.storages[0].methods);
                ConfigCommon.AvaiableMethods.Add("getStoragesList");
            }
            return response;
        }

        public IRestResponse ExecuteOrderRequest(BaseLinkerOrdersRequestParams param, string apiMethodName)
        {
            var client = new RestClient(ConfigCommon.BaseUrl);
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            request.AlwaysMultipartFormData = true;

            request.AddParameter("token", ConfigCommon.Token);
            // With a null or empty name no method field is sent at all.
            if (! string.IsNullOrEmpty(apiMethodName))
            {
                request.AddParameter("method", apiMethodName);
            }
            if (param == null)
            {
                request.AddParameter("parameters", "{}");
            }
            else
            {
                request.AddParameter("parameters", param.ToJson());
            }
         
            return client.Execute(request);
        }
    }
}
