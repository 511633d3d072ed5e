/*
 * Connects local product data with the BaseLinker product API. Lookups go through a new
 * ZWIntegrations on each call. AddProduct sends a product through ProductsCmd and, on success,
 * saves the returned product and category ids through ArticleBaseLinkerService. The DeleteProduct
 * overloads remove a product from the default storage and return its id pair for the caller to
 * use. UpdateProductsPrices sends one batched price update. Failures come back through an out
 * string, where null means success, and the constructor loads the shared configuration before any
 * method reads ConfigCommon.
 */
using GALBEVIA.Integrations.BaseLinker.Parameters.Products;
using GALBEVIA.Integrations.BaseLinker.Responses.Products;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Cmd;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Integrations.BaseLinker.Common.Interface;
using GALBEVIA.Integrations.BaseLinker.Parameters.Products.Update;
using GALBEVIA.Integrations.BaseLinker.Helpers;
using RestSharp;
using System.Net;
using SelroTro.Zwrotnica;
using GALBEVIA.Integrations.BaseLinker.Services.Config;

namespace GALBEVIA.Integrations.BaseLinker.Services
{
    public class ProductService
    {
        public ProductService()
        {
            // Runs before any method so that ConfigCommon.DefaultStorageId and the other shared
            // settings are filled in for the calls below.
            LoadConfig();
        }

        private void LoadConfig()
        {
            // The ConfigCommon.Loaded check means that constructing several services loads the
            // configuration only while the flag is still false.
            if (!ConfigCommon.Loaded)
                ConfigLoader.Load();
        }

        public Product GetProductFromDB(int art_id = 0)
        {
            var service = new ZWIntegrations();
            return service.GetProductFromDB(art_id);
        }
        
        /// <summary>
        /// The two overloads differ only in the lookup key: article ids here, SKU strings below.
        /// Both pass the list unchanged to a fresh ZWIntegrations.
        /// </summary>
        public List<Product> GetProductsFromDB(List<int> art_ids)
        {
            var service = new ZWIntegrations();
            return service.GetProductsFromDB(art_ids);
        }

        public List<Product> GetProductsFromDB(List<string> skus)
        {
            var service = new ZWIntegrations();
            return service.GetProductsFromDB(skus);
        }


        /// <summary>
        /// Dodaje produkt do Baselinkera
        /// </summary>
        public void AddProduct(Product articleToSend, string storageId, string name, int categoryId, ArticleBaseLinker article_BaseLinker, out string error)
        {
            // Extra descriptions are sent empty, and features and images are sent as null. SKU
            // falls back to PrefixIndex only when SKU equals string.Empty; a null SKU is not
            // replaced and is sent as null.
            AddProductParams product = new AddProductParams(storageId, name, categoryId)
            {              
                Description = articleToSend.Description,
                DescriptionExtra1 = string.Empty,               
                DescriptionExtra2 = string.Empty,
                DescriptionExtra3 = string.Empty,
                DescriptionExtra4 = string.Empty,
                EAN = articleToSend.EAN,
                Features = null,
                Images = null,
                ManufacturerName = articleToSend.ManufacturerName,
                PriceBrutto = articleToSend.PriceBrutto,
                PriceNetto = articleToSend.PriceNetto,                
                Quantity = articleToSend.Quantity,
                SKU = articleToSend.SKU == string.Empty ? articleToSend.PrefixIndex : articleToSend.SKU,
                TaxRate = articleToSend.TaxRate,
                Weight = articleToSend.Weight
            };

            var response = new ProductsCmd().AddProduct(product);

            // Success needs both a SUCCESS status and the default storage id in the response. A
            // product created in any other storage is treated as a failure: nothing is saved
            // locally and error takes response.ErrorMessage.
            if (response.Status == Status.SUCCESS && response.StorageId == ConfigCommon.DefaultStorageId)
            {
                // Writes into the caller's article_BaseLinker object, so the caller sees the new
                // ids even when the database save below fails.
                article_BaseLinker.ProductId = response.product_id.ToString();
                article_BaseLinker.CategoryId = product.CategoryId.ToString();

                var cmdArgs = new ArticleBaseLinkerBase(article_BaseLinker.ArtId, article_BaseLinker.ProductId, article_BaseLinker.CategoryId);

                var service = new ArticleBaseLinkerService();
                // Any result other than 1 is reported as a database error naming the ArticleId;
                // the product then exists remotely with no saved local link.
                if(service.InsertOrUpdateArticle_BaseLinkerCommand(cmdArgs, true) != 1)
                {
                     error = String.Format("Błąd zapisu do bazy danych ,ArticleId:{0}", articleToSend.ArticleId);
                    return;
                }
                
                error = null;
                return;
            }

            error = response.ErrorMessage;
        }

        public ArticleBaseLinkerBase DeleteProduct(IProduct productToDelete, out string error)
        {
            var prodCmd = new ProductsCmd();

            // Deletion always targets ConfigCommon.DefaultStorageId, whatever storage the product
            // came from.
            DeleteProductParams product = new DeleteProductParams(ConfigCommon.DefaultStorageId, productToDelete.Id);
            
            string response = prodCmd.DeleteProduct(product);

            // On success the returned pair carries the category and product id for the caller, and
            // nothing local changes here. On failure the status string itself becomes error and
            // the result is null.
            if (response == Status.SUCCESS)
            {
                error = null;

                return new ArticleBaseLinkerBase()
                {
                    CategoryId = productToDelete.CategoryId.ToString(),
                    ProductId = productToDelete.Id
                };
            }

            error = response;
            return null;
        }

        public ArticleBaseLinkerBase DeleteProduct(string id, string categoryId, out string error)
        {
            var prodCmd = new ProductsCmd();

            DeleteProductParams product = new DeleteProductParams(ConfigCommon.DefaultStorageId, id);

            string response = prodCmd.DeleteProduct(product);

            if (response == Status.SUCCESS)
            {
                error = null;

                return new ArticleBaseLinkerBase()
                {
                    CategoryId = categoryId,
                    ProductId = id
                };

                
            }

            error = response;
            return null;
        }

        public List<IProduct> GetProducts()
        {
            // The null-conditional passes a null from ProductHelper through as null rather than as
            // an empty list.
            return ProductHelper.GetAllProducts()?.ToList();
        }
             

        public UpdateProductsPricesResponse UpdateProductsPrices(ProductUpdatePrice[] productUpdates, string storageId, out string error)
        {
            // Batches of more than 1000 entries are rejected before any request is made; exactly
            // 1000 is still sent. productUpdates must not be null, because Length is read first.
            if (productUpdates.Length > 1000)
            {
                error = "Błąd : Maksymalna liczba aktualizacji cen produktu baselinker to 1000 w jednym zapytaniu";
                return null;
            }
            UpdateProductsPricesParams articlesPricesParams = new UpdateProductsPricesParams(productUpdates, storageId);
            var service = new ProductsCmd();

            error = null;
            var response = service.UpdateProductsPrices(articlesPricesParams);


            if (response.StatusCode != HttpStatusCode.OK)
            {
                error = ResponseHelper.HandleCommunicationError(response);
                return null;
            }


            var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateProductsPricesResponse>(response.Content);


            // An HTTP 200 can still carry an API-level error, so Status is checked on its own.
            // Either kind of failure returns null with error set.
            if (responseObj.Status != Status.SUCCESS)
            {
                error = ResponseHelper.HandleErrorResponse(response);
                return null;
            }


            return responseObj;
        }
    }
}
