using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    /// <summary>
    /// Identifiers of an order line; ids are kept as strings as they come from JSON.
    /// </summary>
    public class OrderProductBase
    {
        /// <summary>
        /// ID produktu
        /// </summary>
        [JsonProperty(PropertyName = "product_id")]
        public string ProductId { get; set; }
        /// <summary>
        /// ID magazynu
        /// </summary>
        [JsonProperty(PropertyName = "storage_id")]
        public string StorageId { get; set; }
        /// <summary>
        /// ID pozycji zamówienia
        /// </summary>
        [JsonProperty(PropertyName = "order_product_id")]
        public string OrderProductId { get; set; }
        /// <summary>
        /// ID wariantu (puste jeżeli brak wariantu)
        /// </summary>
        [JsonProperty(PropertyName = "variant_id")]
        public string VariantId { get; set; }
        /// <summary>
        /// Id Artykułu
        /// </summary>
        [JsonIgnore]
        public int? ArticleId { get; set; }
    }
}
