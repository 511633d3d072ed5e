using GALBEVIA.Integrations.BaseLinker.Helpers;
using GALBEVIA.Integrations.BaseLinker.Parameters.Products;
using GALBEVIA.Integrations.BaseLinker.Responses.Products;
using Newtonsoft.Json;
using RestSharp;
using System.Net;

namespace GALBEVIA.Integrations.BaseLinker.Cmd
{
    /// <summary>
    /// This class implements Products commands response wrappers
    /// </summary>
    public class ProductsCmd : CommandExecuter
    {

        /// <summary>
        /// Returns detailed information about selected products in a given warehouse.
        /// 
        /// Method documentation: https://doc.baselinker.com/storage_api/getProductsData.html
        /// </summary>
        /// <param name="param">GetProductsDataParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetProductsData(GetProductsDataParams param)
        {
            // The raw response is handed back unparsed, so status must be checked by the caller.
            return ExecuteRequest(param, "getProductsData");
        }

        /// <summary>
        /// Returns the products list from the warehouse.
        /// As entry parameters the filter parameters can be added to limit the list of returned products.
        /// 
        /// Method documentation: https://doc.baselinker.com/storage_api/getProductsList.html
        /// </summary>
        /// <param name="param">GetProductsListParams  object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetProductsList(GetProductsListParams param)
        {
            // The list comes back a page at a time. Callers request later pages through the
            // params.
            return ExecuteRequest(param, "getProductsList");
        }

        /// <summary>
        /// Returns the stock of the products in a given warehouse.
        /// 
        /// Method documentation: https://doc.baselinker.com/storage_api/getProductsQuantity.html
        /// </summary>
        /// <param name="param">GetProductsQuantityParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetProductsQuantity(GetProductsQuantityParams param)
        {
            // The raw response holds stock counts keyed by product.
            return ExecuteRequest(param, "getProductsQuantity");
        }

        /// <summary>
        /// Returns the product prices in particular storage.
        /// 
        /// Method documentation: https://doc.baselinker.com/storage_api/getProductsPrices.html
        /// </summary>
        /// <param name="param">GetProductsPricesParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse GetProductsPrices(GetProductsPricesParams param)
        {
            // The raw response holds prices keyed by product and price group.
            return ExecuteRequest(param, "getProductsPrices");
        }

        /// <summary>
        /// Adds new product to catalog.
        /// If a product with a specific SKU or EAN code is already in our database,
        /// it will not be created a duplicate, only information will be set to 
        /// selected storage and also information about variants will be updated
        /// (earlier a duplicate was created)
        /// 
        /// Method documentation: https://doc.baselinker.com/storage_api/addProduct.html
        /// </summary>
        /// <param name="param">AddProductParams object containing parameters</param>
        /// <returns>parsed API response, or an error response with the error message</returns>
        public AddProductResponse AddProduct(AddProductParams param)
        {
            // If Content is not valid JSON, or is empty, addProductResponse may be null or deserialising may throw.
            // The status check below assumes a parsed object.
            var response = ExecuteRequest(param, "addProduct");
            // A reply other than HTTP OK becomes an error response without parsing the body.
            if (response.StatusCode != HttpStatusCode.OK)
                return new AddProductResponse() { Status = Status.ERROR, ErrorMessage = ResponseHelper.HandleCommunicationError(response) };

            var addProductResponse = JsonConvert.DeserializeObject<AddProductResponse>(response.Content);

            // Only an exact SUCCESS status passes the service's answer through unchanged.
            if (addProductResponse.Status == Status.SUCCESS)
                return addProductResponse;
            else
            {
                // On failure, a fresh response carries only the status and message. Any other
                // fields the service returned are dropped.
                return new AddProductResponse() { Status = Status.ERROR, ErrorMessage = ResponseHelper.HandleErrorResponse(response) };
            }
        }

        /// <summary>
        /// Adds new variant of producs, which already exists in database.
        /// 
        /// Method documentation: https://doc.baselinker.com/storage_api/addProductVariant.html
        /// </summary>
        /// <param name="param">AddProductVatiantParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse AddProductVatiant(AddProductVatiantParams param)
        {
            // The parent product must already exist, or the service reports an error.
            return ExecuteRequest(param, "addProductVariant");
        }

        /// <summary>
        /// Updates products quantity in storage.
        /// In API v1.1 possibility of multiple updates in one query has been limited to maximum of 1000 products and also, that
        /// 
        /// getProductsData method doesn't return details about products which are in 'variant_parent' and 'variant_group' status.
        /// 
        /// Method documentation: https://doc.baselinker.com/storage_api/updateProductsQuantity.html
        /// </summary>
        /// <param name="param">UpdateProductsQuantityParams object containing parameters</param>
        /// <returns>parsed API response</returns>
        public UpdateProductsQuantityResponse UpdateProductsQuantity(UpdateProductsQuantityParams param)
        {
            // At most 1000 products can go in one call. Larger sets must be split by the caller.
            var response = ExecuteRequest(param, "updateProductsQuantity");
            // Only the HTTP code is checked here. An OK response whose body holds an error status
            // is still wrapped and returned.
            if (response.StatusCode == HttpStatusCode.OK)
                return new UpdateProductsQuantityResponse(response.Content);

            // A non-OK response becomes a plain Exception with the body as its message, not a
            // typed error.
            throw new System.Exception(response.Content);
        }

        /// <summary>
        /// Updates product prices.
        /// 
        /// Method documentation: https://doc.baselinker.com/storage_api/updateProductsPrices.html
        /// 
        /// </summary>
        /// <param name="param">UpdateProductsPricesParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse UpdateProductsPrices(UpdateProductsPricesParams param)
        {
            // The raw response is handed back unparsed.
            return ExecuteRequest(param, "updateProductsPrices");
        }
        /// <summary>
        /// Removes selected product.
        /// 
        /// Method documentation: https://doc.baselinker.com/storage_api/deleteProduct.html
        /// </summary>
        /// <param name="param">DeleteProductParams object containing parameters</param>
        /// <returns>success status or error message</returns>
        public string DeleteProduct(DeleteProductParams param)
        {
            // The result is a status string, either the SUCCESS constant or an error message.
            // Callers compare it against Status.SUCCESS.
            var response = ExecuteRequest(param, "deleteProduct");
            // A reply other than HTTP OK gives the communication error without parsing the body.
            if (response.StatusCode != HttpStatusCode.OK)
                return ResponseHelper.HandleCommunicationError(response);

            var deleteResponse = JsonConvert.DeserializeObject<DeleteProductResponse>(response.Content);

            // If the body does not parse, the result may be null and reading Status will fail.
            return deleteResponse.Status == Status.SUCCESS ? Status.SUCCESS : ResponseHelper.HandleErrorResponse(response);
        }
        /// <summary>
        /// Removes selected product variant, which was earlier assigned to product.
        /// 
        /// Method documentation: https://doc.baselinker.com/storage_api/deleteProductVariant.html
        /// </summary>
        /// <param name="param">DeleteProductVariantParams object containing parameters</param>
        /// <returns>raw API response</returns>
        public IRestResponse DeleteProductVariant(DeleteProductVariantParams param)
        {
            // The variant must belong to a product.
            return ExecuteRequest(param, "deleteProductVariant");
        }
    }
}
