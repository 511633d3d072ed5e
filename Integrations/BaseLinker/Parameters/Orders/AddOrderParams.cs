using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;
using System;
using System.Linq;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    /// <summary>
    /// New order payload. It can be filled by hand or copied from an Order entity.
    /// </summary>
    public class AddOrderParams: BaseLinkerOrdersRequestParams
    {

        [JsonProperty(PropertyName = "order_status_id")]
        public int OrderStatusId { get; set; }   // (int) - add order with given status

        /// <summary>
        /// Written as a Unix timestamp in seconds. Because DateTime is not nullable, a value is
        /// always sent.
        /// </summary>
        [JsonProperty(PropertyName = "date_add"), JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime DateAdd { get; set; }    // (int) - order creation date timestamp (optional, if empty = current timestamp)

        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }   // (string) - order currency (optional, if empty currency of default order status)

        [JsonProperty(PropertyName = "payment_method")]
        public string PaymentMethod { get; set; }   // (string) - order payment method (optional)

        [JsonProperty(PropertyName = "payment_method_cod")]
        public bool PaymentMethodCod { get; set; }   // (bool) - cash on delivery (optional)
      
        [JsonProperty(PropertyName = "paid")]
        public bool Paid { get; set; }   // (bool) - paid status (optional)

        [JsonProperty(PropertyName = "user_comments")]
        public string UserComments { get; set; }    // (string) - user comment (optional)

        [JsonProperty(PropertyName = "admin_comments")]
        public string AdminComments { get; set; }   // (string) - store administrator comment (optional)

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }   // (string) - email address (optional)

        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }   // (string) - phone number (optional)

        [JsonProperty(PropertyName = "user_login")]
        public string UserLogin { get; set; }   // (string) - buyer’s login (optional)

        [JsonProperty(PropertyName = "delivery_method")]
        public string DeliveryMethod { get; set; }   // (string) - delivery method name (optional)

        /// <summary>
        /// Decimal, not float, so money totals compare exactly in CalculateTotalOrderValue.
        /// </summary>
        [JsonProperty(PropertyName = "delivery_price")]
        public decimal DeliveryPrice { get; set; }   // (float) - delivery price (optional)

        [JsonProperty(PropertyName = "delivery_fullname")]
        public string DeliveryFullName { get; set; }   // (string) - delivery recipient’s full name (optional)

        [JsonProperty(PropertyName = "delivery_company")]
        public string DeliveryCompany { get; set; }   // (string) - delivery company (optional)

        [JsonProperty(PropertyName = "delivery_address")]
        public string DeliveryAddress { get; set; }   // (string) - full delivery address (optional)

        [JsonProperty(PropertyName = "delivery_postcode")]
        public string DeliveryPostcode { get; set; }   // (string) - delivery zip code (optional)

        [JsonProperty(PropertyName = "delivery_city")]
        public string DeliveryCity { get; set; }   // (string) - delivery city (optional)

        [JsonProperty(PropertyName = "delivery_country_code")]
        public string DeliveryCountryCode { get; set; }   // (string) - delivery country code (optional)

        [JsonProperty(PropertyName = "delivery_point_id")]
        public string DeliveryPointId { get; set; }   // (string) - delivery point id (optional)

        [JsonProperty(PropertyName = "delivery_point_name")]
        public string DeliveryPointName { get; set; }   // (string) - delivery point name (optional)

        [JsonProperty(PropertyName = "delivery_point_address")]
        public string DeliveryPointAddress { get; set; }   // (string) - delivery point address (optional)

        [JsonProperty(PropertyName = "delivery_point_postcode")]
        public string DeliveryPointPostCode { get; set; }   // (string) - delivery point zip code (optional)

        [JsonProperty(PropertyName = "delivery_point_city")]
        public string DeliveryPointCity { get; set; }  // (string) - delivery point city (optional)

        [JsonProperty(PropertyName = "invoice_fullname")]
        public string InvoiceFullName { get; set; }   // (string) - recipient’s full name (optional)

        [JsonProperty(PropertyName = "invoice_company")]
        public string InvoiceCompany { get; set; }   // (string) - company (optional)

        [JsonProperty(PropertyName = "invoice_nip")]
        public string InvoiceNip { get; set; }   // (string) - NIP (optional)

        [JsonProperty(PropertyName = "invoice_address")]
        public string InvoiceAddress { get; set; }   // (string) - invoice address (optional)

        [JsonProperty(PropertyName = "invoice_postcode")]
        public string InvoicePostCode { get; set; }   // (string) - invoice zip code (optional)

        [JsonProperty(PropertyName = "invoice_city")]
        public string InvoiceCity { get; set; }   // (string) - invoice city (optional)

        [JsonProperty(PropertyName = "invoice_country_code")]
        public string InvoiceCountryCode { get; set; } 

        [JsonProperty(PropertyName = "want_invoice")]
        public bool WantInvoice { get; set; }  
 
        [JsonProperty(PropertyName = "extra_field_1")]
        public string ExtraField1 { get; set; }   // (string) - additional field (displayed in extra field 1 on the returned list) (optional)

        [JsonProperty(PropertyName = "extra_field_2")]
        public string ExtraField2 { get; set; }   // (string) - additional field (displayed in extra field 2 on the returned list) (optional)

        [JsonProperty(PropertyName = "products")]
        public OrderProduct[] Products { get; set; }      // (ojb) - order products array

        public AddOrderParams() : base()
        {
        }

        /// <summary>
        /// Copies every field of the Order. Only Paid is derived rather than copied.
        /// </summary>
        public AddOrderParams(Order o) : base()
        {
            OrderStatusId = o.OrderStatusId;
            DateAdd = o.DateAdd;
            Currency = o.Currency;
            PaymentMethod = o.PaymentMethod;
            PaymentMethodCod = o.PaymentMethodCodBool;
            // Paid only when the order is not cash on delivery, something was paid, and the
            // payment equals the computed total exactly. For example, delivery 10 plus 2 × 15
            // gives 40, so a PaymentDone of 40 marks it paid, while 39.99 does not.
            Paid = !o.PaymentMethodCodBool && o.PaymentDone > 0 && CalculateTotalOrderValue(o) == o.PaymentDone;
            UserComments = o.UserComments;
            AdminComments = o.AdminComments;
            Email = o.Email;
            Phone = o.Phone;
            UserLogin = o.UserLogin;
            DeliveryMethod = o.DeliveryMethod;
            DeliveryPrice = o.DeliveryPrice;
            DeliveryFullName = o.DeliveryFullName;
            DeliveryCompany = o.DeliveryCompany;
            DeliveryAddress = o.DeliveryAddress;
            DeliveryPostcode = o.DeliveryPostCode;
            DeliveryCity = o.DeliveryCity;
            DeliveryCountryCode = o.DeliveryCountryCode;
            DeliveryPointId = o.DeliveryPointId;
            DeliveryPointName = o.DeliveryPointName;
            DeliveryPointAddress = o.DeliveryPointAddress;
            DeliveryPointPostCode = o.DeliveryPointPostCode;
            DeliveryPointCity = o.DeliveryPointCity;
            InvoiceFullName = o.InvoiceFullName;
            InvoiceCompany = o.InvoiceCompany;
            InvoiceNip = o.InvoiceNip;
            InvoiceAddress = o.InvoiceAddress;
            InvoicePostCode = o.InvoicePostCode;
            InvoiceCity = o.InvoiceCity;
            InvoiceCountryCode = o.InvoiceCountryCode;
            WantInvoice = o.WantInvoiceBool;
            ExtraField1 = o.ExtraField1;
            ExtraField2 = o.ExtraField2;
            // Each line is wrapped in a new OrderProduct. When the source has no products,
            // Products stays null.
            if (o.Products != null)
            {
                Products = new OrderProduct[o.Products.Length];

                for (int i = 0; i < o.Products.Length; i++)
                {
                    this.Products[i] = new OrderProduct(o.Products[i]);
                }
            }
        }

        /// <summary>
        /// Total is delivery price plus price_brutto × quantity for each line. With no products,
        /// the total is the delivery price alone.
        /// </summary>
        private decimal CalculateTotalOrderValue(Order o)
        {
            if (o.Products == null)
                return o.DeliveryPrice;
            return o.DeliveryPrice + o.Products.Sum(op => (op.PriceBrutto * op.Quantity));
        }
    }
}
