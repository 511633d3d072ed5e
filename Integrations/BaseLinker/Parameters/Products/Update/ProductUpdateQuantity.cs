/*
 * One stock change for a product variant; it has no JsonProperty attributes, so the property names
 * themselves are the keys.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Products.Update
{
    //{"product_id":"123","variant_id":"456","quantity":10}
    public class ProductUpdateQuantity
    {
        /// <summary>
        /// Declaration order matters because UpdateProductsQuantityParams sends only the values, in
        /// this order.
        /// </summary>
        public string product_id { get; set; }
        public int variant_id { get; set; }
        public int quantity { get; set; }
        public ProductUpdateQuantity(string product_id, int variant_id, int quantity)
        {
            this.product_id = product_id;
            this.variant_id = variant_id;
            this.quantity = quantity;
        }
    }
}
