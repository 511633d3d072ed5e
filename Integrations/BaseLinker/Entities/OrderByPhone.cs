/*
 * Extends the order shape from OrderBase with the delivery recipient's full name and company, read
 * from the delivery_fullname and delivery_company JSON keys.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;

namespace GALBEVIA.Integrations.BaseLinker.Entities
{
    public class OrderByPhone : OrderBase
    {
        [JsonProperty(PropertyName = "delivery_fullname")]
        public string DeliveryFullname { get; set; }

        [JsonProperty(PropertyName = "delivery_company")]
        public string DeliveryCompany { get; set; }
    }
}
