/*
 * Reads, adds and deletes BaseLinker categories for a storage, reporting failure through an out
 * error string instead of throwing. The constructor loads the shared configuration on first use.
 * Each method sends a request through CategoriesCmd and checks the HTTP status first. A non-OK
 * status goes to HandleCommunicationError, while an OK status with a failed API result goes to
 * HandleErrorResponse.
 */
using System;
using System.Web;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Helpers;
using GALBEVIA.Integrations.BaseLinker.Parameters.Categories;
using GALBEVIA.Integrations.BaseLinker.Response;
using GALBEVIA.Integrations.BaseLinker.Responses.Categories;
using GALBEVIA.Integrations.BaseLinker.Services.Config;
using GALBEVIA.Integrations.BaseLinker.Services.Service;

namespace GALBEVIA.Integrations.BaseLinker.Services
{
    public class CategoriesService
    {
        public CategoriesService()
        {
            LoadConfig();
        }

        /// <summary>
        /// ConfigCommon.Loaded guards the load, so later instances skip ConfigLoader.Load.
        /// </summary>
        private void LoadConfig()
        {
            if (!ConfigCommon.Loaded)
                ConfigLoader.Load();
        }


        /// <summary>
        /// Returns the categories only when the response succeeds and echoes the requested
        /// storage_id. A mismatched storage_id falls through to HandleErrorResponse and returns
        /// null.
        /// </summary>
        public Category[] GetCategories(string storage_id, out string error)
        {
            var param = new GetCategoriesParams(storage_id);
            var cmd = new Cmd.CategoriesCmd();
            error = null;
            var result = cmd.GetCategories(param);
            if (result.StatusCode == System.Net.HttpStatusCode.OK)
            {
                if (((ResponseBase)result.Content).Status == Status.SUCCESS)
                    try
                    {
                        var categoriesResult = JsonConvert.DeserializeObject<GetCategoriesResponse>(result.Content);
                        if (categoriesResult.Status == Status.SUCCESS && categoriesResult.storage_id == storage_id)
                        {
                            return categoriesResult.categories;
                        }
                    }
                    catch (Exception e)
                    {
                        var logService = new LogService();
                        logService.ZapiszBlad("Baselinker - GetCategories", "Ładowanie kategorii", e);
                        error = e.Message;
                        return null;
                    }
                error = ResponseHelper.HandleErrorResponse(result);
                return null;
            }


            error = ResponseHelper.HandleCommunicationError(result);
            return null;
        }

        /// <summary>
        /// Returns the new category_id on success and 0 on any failure. The reason for the failure
        /// is in error.
        /// </summary>
        public int AddCategory(string storageId, string name, out string error, int? categoryId = null, int parentId = 0)
        {
            var param = new AddCategoryParams(storageId, name, categoryId, parentId);
            var cmd = new Cmd.CategoriesCmd();
            var result = cmd.AddCategory(param);
            if (result.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // An OK response is deserialized with no try/catch here, unlike in GetCategories.
                var addResult = JsonConvert.DeserializeObject<AddCategoryResponse>(result.Content);
                if (addResult.Status == Status.SUCCESS)
                {
                    error = null;
                    return addResult.category_id;
                }

                error = ResponseHelper.HandleErrorResponse(result);

                return 0;
            }

            error = ResponseHelper.HandleCommunicationError(result);
            return 0;
        }

        /// <summary>
        /// On success error stays null. Callers learn the outcome only from error, because nothing
        /// is returned.
        /// </summary>
        public void DeleteCategory(string storageId, int categoryId, out string error)
        {
            var cmd = new Cmd.CategoriesCmd();
            error = null;
            var result = cmd.DeleteCategory(new DeleteCategoryParams(storageId, categoryId));
            if (result.StatusCode == System.Net.HttpStatusCode.OK)
            {
                if (((ResponseBase)result.Content).Status != Status.SUCCESS)
                {
                    error = ResponseHelper.HandleErrorResponse(result);

                }

                return;
            }

            error = ResponseHelper.HandleCommunicationError(result);
        }
    }
}
