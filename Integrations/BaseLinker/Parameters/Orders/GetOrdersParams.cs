/*
 * Filters for an order query, built with either a parameterless constructor or one of three others
 * that set one order id, start dates plus a start id, or an email filter. Members that are null
 * are dropped from the JSON, so only what a constructor or caller sets is sent. The email
 * constructor also enforces a length limit before storing the filter.
 */
using System;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;
using GALBEVIA.Integrations.BaseLinker.Interface;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class GetOrdersParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "order_id", NullValueHandling = NullValueHandling.Ignore)]
        public int? OrderId { get; set; }


        [JsonProperty(PropertyName = "date_confirmed_from", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof (UnixDateTimeConverter))]
        public DateTime? DateConfirmedFrom { get; set; }


        [JsonProperty(PropertyName = "date_from", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof (UnixDateTimeConverter))]
        public DateTime? DateFrom { get; set; }


        [JsonProperty(PropertyName = "id_from", NullValueHandling = NullValueHandling.Ignore)]
        public int? IdFrom { get; set; }


        /// <summary>
        /// This is a plain bool, so NullValueHandling.Ignore never drops it: false is written
        /// unless the caller sets it to true.
        /// </summary>
        [JsonProperty(PropertyName = "get_unconfirmed_orders", NullValueHandling = NullValueHandling.Ignore)]
        public bool GetUnconfirmedOrders { get; set; }


        [JsonProperty(PropertyName = "status_id", NullValueHandling = NullValueHandling.Ignore)]
        public int? StatusId { get; set; }


        [JsonProperty(PropertyName = "filter_email", NullValueHandling = NullValueHandling.Ignore)]
        public string FilterEmail { get; set; }


        public GetOrdersParams()
        {
        }


        /// <summary>
        /// Sets only OrderId; the other nullable filters stay null and are omitted from the JSON.
        /// </summary>
        public GetOrdersParams(int orderId)
        {
            OrderId = orderId;
        }


        /// <summary>
        /// orderIdFrom fills IdFrom, not OrderId, and any null argument leaves its key out.
        /// </summary>
        public GetOrdersParams(DateTime? dateFrom, DateTime? dateConfirmedFrom, int? orderIdFrom)
        {
            DateFrom = dateFrom;
            DateConfirmedFrom = dateConfirmedFrom;
            IdFrom = orderIdFrom;
        }


        public GetOrdersParams(string email)
        {
            // A null email throws NullReferenceException at this check. A 51-character address
            // throws ArgumentOutOfRangeException, while one of exactly 50 characters passes.
            if (email.Length > 50)
            {
                throw new ArgumentOutOfRangeException("email", "parametr nie może być dłuższy niż 50 znaków");
            }
            FilterEmail = email;
        }
    }
}
