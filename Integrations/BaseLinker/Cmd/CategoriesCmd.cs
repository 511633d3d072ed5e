using GALBEVIA.Integrations.BaseLinker.Parameters.Categories;
using RestSharp;

namespace GALBEVIA.Integrations.BaseLinker.Cmd
{
    /// <summary>
    /// This class implements Categories and storage commands
    /// </summary>
    public class CategoriesCmd : CommandExecuter
    {

        /// <summary>
        /// Returns a list of available stores
        /// </summary>
        /// <returns>Storage List</returns>
        public IRestResponse GetStorageList()
        {
            // Null is passed because this method takes no parameters. Note this uses
            // ExecuteRequest, not the order variant.
            return ExecuteRequest(null, "getStoragesList");
        }
        /// <summary>
        /// Adds a new category to a storage and ID of the created category is returned
        /// </summary>
        /// <param name="param">AddCategoryParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse AddCategory(AddCategoryParams param)
        {
            // On success, the id of the new category is in the raw response content.
            return ExecuteRequest(param, "addCategory");
        }
        /// <summary>
        /// Returns a list of categories of the selected storage by ID or name
        /// </summary>
        /// <param name="param">GetCategoriesParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetCategories(GetCategoriesParams param)
        {
            // The caller must parse the raw response and check its status.
            return ExecuteRequest(param, "getCategories");
        }
        /// <summary>
        /// Deletes a category from the storage
        /// </summary>
        /// <param name="param">DeleteCategoryParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse DeleteCategory(DeleteCategoryParams param)
        {
            // Whether the service allows deleting a category that still has products is decided by
            // the service. The raw response shows the outcome.
            return ExecuteRequest(param, "deleteCategory");
        }

    }
}
