using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using System.Linq;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    //order_id – ID of the order from which the product should be deleted
    //order_product_id – ID of the order product which should be deleted

    public class DeleteOrderProductParams : BaseLinkerOrdersRequestParams
    {
        /// <summary>
        /// Removes one product line, identified by its order product id, from the given order.
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

        [JsonProperty(PropertyName = "order_product_id")]
        public int OrderProductId { get; set; }
    }
}
