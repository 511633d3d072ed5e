using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALBEVIA.Integrations.BaseLinker.Responses.Products
{
    #region Base
    /// <summary>
    /// Base
    /// </summary>
    public class ProductResponseBase : Response.ResponseBase
    {
        [JsonProperty(PropertyName = "storage_id")]
        public virtual string StorageId { get; set; }
    }
    #endregion

    #region DeleteProduct

    /// <summary>
    /// Carries only status and has no storage_id, unlike the other product replies.
    /// </summary>
    public class DeleteProductResponse : Response.ResponseBase
    {

    }

    #endregion

    #region AddProduct

    public class AddProductResponse : ProductResponseBase
    {
        /// <summary>
        /// In case of successful execution of the request, the product_id parameter will be returned. 
        /// It contains the identifier of the added product in the products list.
        /// </summary>
        [JsonProperty(PropertyName = "product_id")]
        public int product_id { get; set; }

        /// <summary>
        /// The reply's warnings object fills Images through Json.NET's case-insensitive name match
        /// on "images".
        /// </summary>
        [JsonProperty(PropertyName = "warnings")]
        public Warnings warnings { get; set; }
        /// <summary>
        /// Występuje w przypadku gdy zwracany jest status "ERROR"
        /// </summary>
        [JsonIgnore]
        public string ErrorMessage { get; set; }     
    }

    public class Warnings
    {
        private Dictionary<string, string> images;
        public Dictionary<string, string> Images { get { return images; } set { images = value; } }
        /// <summary>
        /// Images stays null when the JSON has no images key.
        /// </summary>
        public static implicit operator Warnings(string responseContent)
        {
            return JsonConvert.DeserializeObject<Warnings>(responseContent);
        }

   }
    #endregion

    #region GetProductList

    public class GetProductListResponse : ProductResponseBase
    {
        [JsonProperty(PropertyName = "products")]
        public ProductJson[] Products { get; set; }

        /// <summary>
        /// Throws when Products is null, which is what happens when the reply has no products key.
        /// </summary>
        public IEnumerable<ProductJson> GetProducts()
            => Products.Select(x => { return x; }).AsEnumerable();
    }

    #endregion

    #region GetProductData

    public class GetProductDataResponse : ProductResponseBase
    {
        /// <summary>
        /// The initializer keeps this non-null when products is missing. Keys are the object keys
        /// the reply sends.
        /// </summary>
        [JsonProperty(PropertyName = "products")]
        [JsonConverter(typeof(ArrayToDictionaryConverter<ProductJson>))]
        public Dictionary<string, ProductJson> Products { get; set; } = new Dictionary<string, ProductJson>();

        /// <summary>
        /// Returns only the values; the dictionary keys are dropped.
        /// </summary>
        public IEnumerable<IProduct> GetProducts()
            => Products.Select(x => { return x.Value; });
    }
    #endregion

    #region UpdateProductsQuantity

    /// <summary>
    /// Does not derive from ResponseBase. Status, Counter and Warnings carry no attributes and are
    /// filled through Json.NET's case-insensitive name matching.
    /// </summary>
    public class UpdateProductsQuantityResponse
    {
        public UpdateProductsQuantityResponse()
        {
            Warnings = new Dictionary<string, string>();
        }
        /// <summary>
        /// Json.NET builds resp through the parameterless constructor, so this constructor is not
        /// re-entered. Any failure, including a null resp from empty content, is swallowed and
        /// leaves Status ERROR, Counter 0 and Warnings null.
        /// </summary>
        public UpdateProductsQuantityResponse(string content)
        {
            try
            {
                var resp = JsonConvert.DeserializeObject<UpdateProductsQuantityResponse>(content);
                this.Status = resp.Status;
                Counter = resp.Counter;
                this.Warnings = resp.Warnings;
            }
            catch (Exception)
            {
                this.Status = BaseLinker.Status.ERROR;
            }
        }
        /// <summary>
        /// In case of successful execution of the request, the status parameter is SUCCESS. In case of unsuccessful execution of the request, the status parameter is ERROR. 
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// In case of successful execution of the request, the counter parameter will be returned. 
        /// It contains the number of products successfully updated.
        /// </summary>
        public int Counter { get; set; }

        /// <summary>
        /// Non-null only after the parameterless constructor runs or a reply containing warnings is
        /// read.
        /// </summary>
        public Dictionary<string, string> Warnings { get; set; }
    }
    #endregion

    #region UpdateProductPrices

    public class UpdateProductsPricesResponse : Response.ResponseBase
    {
        /// <summary>
        /// In case of successful execution of the request, the counter parameter will be returned. 
        /// It contains the number of products successfully updated.
        /// </summary>
        [JsonProperty("counter")]
        public int Counter { get; set; }

        /// <summary>
        /// Slownikowa lista bledow. 
        ///      Key = Name produktu w baselinkerze
        ///      Value = Polska nazwa błedu
        /// </summary>
        [JsonProperty(PropertyName = "warnings")]
        public Dictionary<string, string> Warnings { get; set; }
        /// <summary>
        /// Starts empty, so Warnings is non-null when the reply omits it.
        /// </summary>
        public UpdateProductsPricesResponse()
        {
            Warnings = new Dictionary<string, string>();
        }
    }

    #endregion
}
