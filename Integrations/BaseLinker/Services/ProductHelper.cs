/*
 * Reads product data from BaseLinker through ProductsCmd and builds the filter objects for list
 * queries. GetProducts fetches given ids in batches whose size is the static MaxGetProductsAtOnce.
 * GetProductsFiltered and GetAllProducts page through the product list. PrepareFilter turns search
 * fields and a sort descriptor into one Filters instance. SendImages posts image data for a
 * product and turns the result into a single string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Cmd;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Interface;
using GALBEVIA.Integrations.BaseLinker.Common.Sort;
using GALBEVIA.Integrations.BaseLinker.Helpers;
using GALBEVIA.Integrations.BaseLinker.Parameters;
using GALBEVIA.Integrations.BaseLinker.Parameters.Products;
using GALBEVIA.Integrations.BaseLinker.Response;
using GALBEVIA.Integrations.BaseLinker.Responses.Products;
using GALBEVIA.Integrations.BaseLinker.Services.Config;

namespace GALBEVIA.Integrations.BaseLinker.Services
{
    public static class ProductHelper
    {
        /// <summary>
        /// Static, so a change made through SetMaxGetProductsArOnce applies to every later
        /// GetProducts call in the process.
        /// </summary>
        private static int _maxGetProductsAtOnce = 1000;

        public static int MaxGetProductsAtOnce
        {
            get { return _maxGetProductsAtOnce; }
        }

        public static void SetMaxGetProductsArOnce(int maxProductsAtOnce)
        {
            _maxGetProductsAtOnce = maxProductsAtOnce;
        }

        /// <summary>
        /// Ids that do not parse as int are dropped silently. If none parse, no request is sent and
        /// the result is null, not an empty list.
        /// </summary>
        public static IEnumerable<IProduct> GetProducts(List<string> productsIds)
        {
            List<int> productsIdsInt = new List<int>();
            foreach (var productsId in productsIds)
            {
                int intId;
                if (Int32.TryParse(productsId, out intId))
                {
                    productsIdsInt.Add(intId);
                }
            }

        
            List < IProduct> products = null;

            // Sends one request per batch. With 2500 ids and a batch size of 1000, the slices
            // start at 0, 1000 and 2000, and the last one holds 500 ids.
            for (int i = 0; i < productsIdsInt.Count; i += _maxGetProductsAtOnce)
            {
                    var param = new GetProductsDataParams();
                    param.products_ids = productsIdsInt.Skip(i).Take(_maxGetProductsAtOnce).ToArray();
                    var cmd = new ProductsCmd();
                
                    var result = JsonConvert.DeserializeObject<GetProductDataResponse>(cmd.GetProductsData(param).Content);

                    if (result?.Status == Status.SUCCESS)
                    {
                        if (products == null)
                        {
                            products = new List<IProduct>();
                        }
                        if (result.Products != null)
                        {
                            products.AddRange(result.GetProducts());
                        }
                    }
                    else
                    {
                        // A single failed batch discards the batches already fetched and returns
                        // null.
                        return null;
                    }

            }
            // Restores the order of productsIds. A product whose Id is not found there gets -1 and
            // sorts first.
            products = products?.OrderBy(p => productsIds.IndexOf(p.Id)).ToList();
            return products;
        }

        /// <summary>
        /// Returns one page only, so callers page by raising pageIndex. A failed or unparseable
        /// response gives null.
        /// </summary>
        public static IEnumerable<IProduct> GetProductsFiltered(Filters filter, int pageIndex)
        {
            var cmd = new ProductsCmd();
            var param = new GetProductsListParams(null, pageIndex, filter);
            var productListResponse = JsonConvert.DeserializeObject<GetProductListResponse>(cmd.GetProductsList(param).Content);

            if (productListResponse?.Status == Status.SUCCESS)
            {
                var products = new List<IProduct>();
                products.AddRange(productListResponse.Products);
                return products;
            }
            return null;
        }

        /// <summary>
        /// Pages from 1 until an empty page comes back. A failed or unparseable response stops the
        /// paging and returns null, as GetProducts does.
        /// </summary>
        public static IEnumerable<IProduct> GetAllProducts()
        {
            var cmd = new Cmd.ProductsCmd();
            var baseLinkerProducts = new List<IProduct>();

            var pageIndex = 1;
            bool goon = true;
            while (goon)
            {
                var param = new GetProductsListParams(null, pageIndex);

                var productListResponse = JsonConvert.DeserializeObject<GetProductListResponse>(cmd.GetProductsList(param).Content);
                if (productListResponse?.Status == Status.SUCCESS)
                {
                    var products = new List<IProduct>();
                    products.AddRange(productListResponse.Products);
                    // An empty successful page is the only normal end of the loop.
                    if (products.Count() > 0)
                    {
                        baseLinkerProducts.AddRange(products);
                        pageIndex++;
                    }
                    else
                    {
                        goon = false;
                    }
                }
                else
                    return null;
            }

            return baseLinkerProducts;
        }

        /// <summary>
        /// Search fields are applied before the sort. Either argument may be null, which leaves its
        /// part of the filter unset.
        /// </summary>
        public static Filters PrepareFilter(ISearchFilters searchFilters, SortDescriptor sortDescriptor)
        {
            Filters filter = new Filters();
            if (searchFilters != null)
            {
                filter = PrepareSearchFilter(searchFilters, filter);
            }
            if (sortDescriptor != null)
            {
                filter = PrepareSortFilter(sortDescriptor, filter);
            }

            return filter;
        }

        private static Filters PrepareSortFilter(SortDescriptor sortDescriptor, Filters filters = null)
        {
            if (filters == null)
            {
                filters = new Filters();
            }


            // Only the field "name" is mapped, matched case-insensitively. Any other field, or
            // Direction None, leaves Sort unset.
            if (sortDescriptor.Field.ToLower() == "name" && sortDescriptor.Direction != SortingDirection.None)
            {
                switch (sortDescriptor.Direction)
                {
                    case SortingDirection.Ascending:
                        filters.Sort = SortEnum.nameASC;
                        break;
                    case SortingDirection.Descending:
                        filters.Sort = SortEnum.nameDESC;
                        break;
                    default:
                        filters.Sort = SortEnum.nameASC;
                        break;
                }
            }




            return filters;
        }


        private static Filters PrepareSearchFilter(ISearchFilters searchFilters, Filters filters = null)
        {
            if (filters == null)
            {
                filters = new Filters();
            }
            // Empty strings become null, the same as fields that were never given.
            filters.CategoryId = !string.IsNullOrEmpty(searchFilters.CategoryId) ? searchFilters.CategoryId : null;
            filters.Id = !string.IsNullOrEmpty(searchFilters.ProductId) ? searchFilters.ProductId : null;
            filters.Sku = !string.IsNullOrEmpty(searchFilters.SKU) ? searchFilters.SKU : null;
            filters.Name = !string.IsNullOrEmpty(searchFilters.ProductName) ? searchFilters.ProductName : null;

            return filters;
        }

        /// <summary>
        /// On success with image warnings it returns the warning text, and on success without
        /// warnings it returns product_id as a string. Otherwise it returns the result's
        /// ErrorMessage.
        /// </summary>
        public static string SendImages(string[] images, string productId, string storageId = "")
        {
            var param = new AddProductParams(productId, images, storageId);
            var result = new ProductsCmd().AddProduct(param);
            return result?.Status == Status.SUCCESS ? result.warnings?.Images?.Count() > 0 && result.warnings.Images.Count() > 0 ? ResponseHelper.HandleWarningResponse(result.warnings) : result.product_id.ToString() : result.ErrorMessage;
        }
    }
}
