/*
 * Pairs an order id with the status id to apply. The status id comes either directly as an int or
 * from an OrderStatus object, whose Id is copied.
 */
using System;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Interface;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class SetOrderStatusParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

        [JsonProperty(PropertyName = "status_id")]
        public int StatusId { get; set; }

        /// <summary>
        /// Leaves both ids at 0 until they are assigned.
        /// </summary>
        public SetOrderStatusParams()
        {
        }

        /// <summary>
        /// Rejects a null status with ArgumentNullException before reading it, then copies only its
        /// Id. For example, a status with Id 7 and order 100 gives status_id 7 and order_id 100.
        /// </summary>
        public SetOrderStatusParams(OrderStatus orderStatus, int orderId)
        {
            if (orderStatus == null)
            {
                throw new ArgumentNullException("orderStatus", "status nie może być nullem");
            }
            StatusId = orderStatus.Id;
            OrderId = orderId;
        }


        public SetOrderStatusParams(int statusId, int orderId)
        {
            StatusId = statusId;
            OrderId = orderId;
        }
    }
}
