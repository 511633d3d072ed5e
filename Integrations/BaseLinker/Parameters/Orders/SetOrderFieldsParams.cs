/*
 * Carries the order fields to change. OrderId is required, and every other member drops out of the
 * JSON when null, so a request sends only the fields a caller assigns. Value-type fields such as
 * the COD flag, delivery price, invoice wish and pick and pack states are declared nullable so
 * they can be omitted too.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Interface;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class SetOrderFieldsParams : BaseLinkerOrdersRequestParams
    {
        /// <summary>
        /// JsonRequired makes the key mandatory. An int is never null, so it is always written, as
        /// 0 if the parameterless constructor was used and OrderId was never assigned.
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        [JsonRequired]
        public int OrderId { get; set; }

        [JsonProperty(PropertyName = "admin_comments", NullValueHandling = NullValueHandling.Ignore)]
        public string AdminComments { get; set; }

        [JsonProperty(PropertyName = "user_comments", NullValueHandling = NullValueHandling.Ignore)]
        public string UserComments { get; set; }

        [JsonProperty(PropertyName = "payment_method", NullValueHandling = NullValueHandling.Ignore)]
        public string PaymentMethod { get; set; }

        /// <summary>
        /// Nullable: null leaves payment_method_cod out, while false is sent explicitly.
        /// </summary>
        [JsonProperty(PropertyName = "payment_method_cod", NullValueHandling = NullValueHandling.Ignore)]
        public bool? PaymentMethodCod { get; set; }

        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; set; }

        [JsonProperty(PropertyName = "user_login", NullValueHandling = NullValueHandling.Ignore)]
        public string UserLogin { get; set; }

        [JsonProperty(PropertyName = "delivery_method", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryMethod { get; set; }

        /// <summary>
        /// Setting DeliveryPrice to 0m writes delivery_price 0, whereas null omits the key, so a
        /// zero price only goes out when assigned on purpose.
        /// </summary>
        [JsonProperty(PropertyName = "delivery_price", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? DeliveryPrice { get; set; }

        /// <summary>
        /// The string members follow the same rule: an empty string is still written, and only null
        /// is left out.
        /// </summary>
        [JsonProperty(PropertyName = "delivery_fullname", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryFullname { get; set; }

        [JsonProperty(PropertyName = "delivery_company", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryCompany { get; set; }

        [JsonProperty(PropertyName = "delivery_address", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryAddress { get; set; }

        [JsonProperty(PropertyName = "delivery_postcode", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryPostcode { get; set; }

        [JsonProperty(PropertyName = "delivery_city", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryCity { get; set; }

        [JsonProperty(PropertyName = "delivery_country_code", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryCountryCode { get; set; }

        /// <summary>
        /// Each delivery point member is its own key, so setting one does not fill the others.
        /// </summary>
        [JsonProperty(PropertyName = "delivery_point_id", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryPointId { get; set; }

        [JsonProperty(PropertyName = "delivery_point_name", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryPointName { get; set; }

        [JsonProperty(PropertyName = "delivery_point_address", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryPointAddress { get; set; }

        [JsonProperty(PropertyName = "delivery_point_postcode", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryPointPostcode { get; set; }

        [JsonProperty(PropertyName = "delivery_point_city", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryPointCity { get; set; }

        [JsonProperty(PropertyName = "invoice_fullname", NullValueHandling = NullValueHandling.Ignore)]
        public string InvoiceFullname { get; set; }

        [JsonProperty(PropertyName = "invoice_company", NullValueHandling = NullValueHandling.Ignore)]
        public string InvoiceCompany { get; set; }

        [JsonProperty(PropertyName = "invoice_nip", NullValueHandling = NullValueHandling.Ignore)]
        public string InvoiceNip { get; set; }

        [JsonProperty(PropertyName = "invoice_address", NullValueHandling = NullValueHandling.Ignore)]
        public string InvoiceAddress { get; set; }

        [JsonProperty(PropertyName = "invoice_postcode", NullValueHandling = NullValueHandling.Ignore)]
        public string InvoicePostcode { get; set; }

        [JsonProperty(PropertyName = "invoice_city", NullValueHandling = NullValueHandling.Ignore)]
        public string InvoiceCity { get; set; }

        [JsonProperty(PropertyName = "invoice_country_code", NullValueHandling = NullValueHandling.Ignore)]
        public string InvoiceCountryCode { get; set; }

        /// <summary>
        /// Null omits want_invoice; true or false is sent exactly as given.
        /// </summary>
        [JsonProperty(PropertyName = "want_invoice", NullValueHandling = NullValueHandling.Ignore)]
        public bool? WantInvoice { get; set; }

        [JsonProperty(PropertyName = "extra_field_1", NullValueHandling = NullValueHandling.Ignore)]
        public string ExtraField1 { get; set; }

        [JsonProperty(PropertyName = "extra_field_2", NullValueHandling = NullValueHandling.Ignore)]
        public string ExtraField2 { get; set; }

        /// <summary>
        /// PickState and PackState are nullable ints and are written only once assigned.
        /// </summary>
        [JsonProperty(PropertyName = "pick_state", NullValueHandling = NullValueHandling.Ignore)]
        public int? PickState { get; set; }

        [JsonProperty(PropertyName = "pack_state", NullValueHandling = NullValueHandling.Ignore)]
        public int? PackState { get; set; }

        /// <summary>
        /// Leaves OrderId at 0, so it must be set before serialising.
        /// </summary>
        public SetOrderFieldsParams()
        {
        }


        /// <summary>
        /// Sets just the order id. For example, new SetOrderFieldsParams(42) { Phone = "x" } writes
        /// order_id and phone, and all other keys of this class are omitted.
        /// </summary>
        public SetOrderFieldsParams(int orderId)
        {
            OrderId = orderId;
        }
    }
}
