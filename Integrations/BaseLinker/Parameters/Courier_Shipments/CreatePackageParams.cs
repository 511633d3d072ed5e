/*
 * Parameters for creating a courier package for an order, combining the courier code, an optional
 * account, field values and package data.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Courier_Shipments
{
    public class CreatePackageParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

        [JsonProperty(PropertyName = "courier_code")]
        public string CourierCode { get; set; }

        [JsonProperty(PropertyName = "account_id")]
        public int? AccountId { get; set; }

        /// <summary>
        /// Each CourierFields entry is written as an id/value object inside the fields array.
        /// </summary>
        [JsonProperty(PropertyName = "fields")]
        public CourierFields[] Fields { get; set; }

        /// <summary>
        /// Packages is untyped, so whatever object is assigned is serialised in its own shape.
        /// </summary>
        [JsonProperty(PropertyName ="packages")]
        public object Packages { get; set; }
    }
}
