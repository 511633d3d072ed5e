/*
 * Fetches the list of storages through CategoriesCmd. The HTTP status is checked first and the API
 * status second, then the body is deserialized into storages. On success the configuration is
 * saved through ConfigLoader. Failures return null with a message in error.
 */
using RestSharp;
using GALBEVIA.Integrations.BaseLinker.Cmd;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using System.Net;
using GALBEVIA.Integrations.BaseLinker.Helpers;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Response;
using GALBEVIA.Integrations.BaseLinker.Responses.Products;
using GALBEVIA.Integrations.BaseLinker.Services.Config;

namespace GALBEVIA.Integrations.BaseLinker.Services
{
    public class StorageService
    {
        public StorageService()
        {

            LoadConfig();
        }

        
        private void LoadConfig()
        {
            // Loading happens only while ConfigCommon.Loaded is false.
            if (!ConfigCommon.Loaded)
                ConfigLoader.Load();
        }


        public Storage[] GetStorages(out string error)
        {
            var service = new CategoriesCmd();
            var response = service.GetStorageList();

            if (response.StatusCode == HttpStatusCode.OK)
            {
                // The API status is checked before the full body is deserialized.
                if (((ResponseBase)response.Content).Status == Status.SUCCESS)
                {
                    var responseObject = JsonConvert.DeserializeObject<StorageResponseBase>(response.Content);
                    Storage[] storages = responseObject.storages;
                    error = null;

                    // The configuration is saved only on a fully successful call, before the
                    // storages are returned.
                    ConfigLoader.Save();
                    return storages;
                }
                error = ResponseHelper.HandleErrorResponse(response);
                return null;
            }

            // For a non-OK HTTP status the message is built here from the status code alone.
            error = string.Format("Błąd komunikacji z BaseLinkerem, kod odpowiedzi: {0}", response.StatusCode);
            return null;
        }
    }
}
