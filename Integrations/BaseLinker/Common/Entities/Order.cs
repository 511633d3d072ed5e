using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;
using System;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    /// <summary>
    /// Equality and hashing use only OrderId, so two instances with different field values but the
    /// same OrderId count as the same order in sets and dictionaries.
    /// </summary>
    public class Order : OrderBase, IEquatable<Order>
    {
        /// <summary>
        /// ID zamówienia w sklepie
        /// </summary>
        [JsonProperty(PropertyName = "shop_order_id")]
        public int? ShopOrderId { get; set; }
        /// <summary>
        /// Inne ID zamówienia (np. z Allegro)
        /// </summary>
        [JsonProperty(PropertyName = "external_order_id")]
        public string ExternalOrderId { get; set; }
        /// <summary>
        /// Identyfikator źródła 
        /// </summary>
        [JsonProperty(PropertyName = "order_source")]
        public string OrderSource { get; set; }
        /// <summary>
        /// Numer źródła zamówienia
        /// </summary>
        [JsonProperty(PropertyName = "order_source_id")]
        public int OrderSourceId { get; set; }
        /// <summary>
        /// Informacje o źródle zamówienia
        /// </summary>
        /// <remarks>pole obecnie niedostępne - stan na 06.04.2021 wg dokumentacji na GitHub</remarks>
        [Obsolete("06.04.2021 - as description says in Documentation : field currently unavailable!")]
        [JsonProperty(PropertyName = "order_source_info")]
        public string OrderSourceInfo { get; set; }
        /// <summary>
        /// Data potwierdzenia wpłaty zamówienie / przyjęcia zamówienia za pobraniem
        /// </summary>
        [JsonProperty(PropertyName = "date_confirmed")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime DateConfirmed { get; set; }
        /// <summary>
        /// Czy zamówienie jest potwierdzone
        /// </summary>
        [JsonProperty(PropertyName = "confirmed")]
        public bool Confirmed { get; set; }
        /// <summary>
        /// Login klienta
        /// </summary>
        [JsonProperty(PropertyName = "user_login")]
        public string UserLogin { get; set; }
        /// <summary>
        /// Kod waluty
        /// </summary>
        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }
        /// <summary>
        /// Metoda płatności
        /// </summary>
        [JsonProperty(PropertyName = "payment_method")]
        public string PaymentMethod { get; set; }
        /// <summary>
        /// Czy płatność ma być pobraniowa?
        /// </summary>
        /// <remarks>0 lub 1</remarks>
        [JsonProperty(PropertyName = "payment_method_cod")]
        public string PaymentMethodCodString { get; set; }
        /// <summary>
        /// Convert.ToInt32 on a null string yields 0, so a missing payment_method_cod reads as
        /// false; any non-numeric text throws FormatException, and any non-zero number such as 2
        /// reads as true.
        /// </summary>
        [JsonIgnore]
        public bool PaymentMethodCodBool { get { return Convert.ToBoolean(Convert.ToInt32(PaymentMethodCodString)); } }
        /// <summary>
        /// Kwota dokonanej zapłaty przez Klienta
        /// </summary>
        [JsonProperty(PropertyName = "payment_done")]
        public decimal PaymentDone { get; set; }
        /// <summary>
        /// Komentarz klienta
        /// </summary>
        [JsonProperty(PropertyName = "user_comments")]
        public string UserComments { get; set; }
        /// <summary>
        /// Prywatne uwagi 
        /// </summary>
        [JsonProperty(PropertyName = "admin_comments")]
        public string AdminComments { get; set; }
        /// <summary>
        /// E-mail klienta
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }
        /// <summary>
        /// Numer telefonu klienta
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }
        /// <summary>
        /// Metoda/sposób dostawy
        /// </summary>
        [JsonProperty(PropertyName = "delivery_method")]
        public string DeliveryMethod { get; set; }
        /// <summary>
        /// Koszt dostawy (brutto)
        /// </summary>
        [JsonProperty(PropertyName = "delivery_price")]
        public decimal DeliveryPrice { get; set; }
        /// <summary>
        /// Firma kurierska
        /// </summary>
        [JsonProperty(PropertyName = "delivery_package_module")]
        public string DeliveryPackageModule { get; set; }
        /// <summary>
        /// Numer przesyłki (listu przewozowego)
        /// </summary>
        [JsonProperty(PropertyName = "delivery_package_nr")]
        public string DeliveryPackageNr { get; set; }
        /// <summary>
        /// Imię i nazwisko odbiorcy przesyłki
        /// </summary>
        [JsonProperty(PropertyName = "delivery_fullname")]
        public string DeliveryFullName { get; set; }
        /// <summary>
        /// Firma odbiorcy
        /// </summary>
        [JsonProperty(PropertyName = "delivery_company")]
        public string DeliveryCompany { get; set; }
        /// <summary>
        /// Adres dostawy (ulica i numer)
        /// </summary>
        [JsonProperty(PropertyName = "delivery_address")]
        public string DeliveryAddress { get; set; }
        /// <summary>
        /// Kod pocztowy dostawy
        /// </summary>
        [JsonProperty(PropertyName = "delivery_postcode")]
        public string DeliveryPostCode { get; set; }
        /// <summary>
        /// Miejscowość dostawy
        /// </summary>
        [JsonProperty(PropertyName = "delivery_city")]
        public string DeliveryCity { get; set; }
        /// <summary>
        /// Kraj dostawy
        /// </summary>
        [JsonProperty(PropertyName = "delivery_country")]
        public string DeliveryCountry { get; set; }
        /// <summary>
        /// Kod kraju dostawy (2 znaki)
        /// </summary>
        [JsonProperty(PropertyName = "delivery_country_code")]
        public string DeliveryCountryCode { get; set; }
        /// <summary>
        /// ID odbioru osobistego w sklepie
        /// </summary>
        [JsonProperty(PropertyName = "delivery_point_id")]
        public string DeliveryPointId { get; set; }
        /// <summary>
        /// Nazwa punktu odbioru
        /// </summary>
        [JsonProperty(PropertyName = "delivery_point_name")]
        public string DeliveryPointName { get; set; }
        /// <summary>
        /// Adres punktu odbioru
        /// </summary>
        [JsonProperty(PropertyName = "delivery_point_address")]
        public string DeliveryPointAddress { get; set; }
        /// <summary>
        /// Kod pocztowy punktu odbioru
        /// </summary>
        [JsonProperty(PropertyName = "delivery_point_postcode")]
        public string DeliveryPointPostCode { get; set; }
        /// <summary>
        /// Miasto punktu odbioru
        /// </summary>
        [JsonProperty(PropertyName = "delivery_point_city")]
        public string DeliveryPointCity { get; set; }
        /// <summary>
        /// Dane do faktury - Imię i nazwisko
        /// </summary>
        [JsonProperty(PropertyName = "invoice_fullname")]
        public string InvoiceFullName { get; set; }
        /// <summary>
        /// Dane do faktury -Nazwa firmy
        /// </summary>
        [JsonProperty(PropertyName = "invoice_company")]
        public string InvoiceCompany { get; set; }
        /// <summary>
        /// Dane do faktury - NIP/Numer VAT
        /// </summary>
        [JsonProperty(PropertyName = "invoice_nip")]
        public string InvoiceNip { get; set; }
        /// <summary>
        /// Dane do faktury - adres (ulica i numer)
        /// </summary>
        [JsonProperty(PropertyName = "invoice_address")]
        public string InvoiceAddress { get; set; }
        /// <summary>
        /// Dane do faktury - Kod pocztowy
        /// </summary>
        [JsonProperty(PropertyName = "invoice_postcode")]
        public string InvoicePostCode { get; set; }
        /// <summary>
        /// Dane do faktury - Miast
        /// </summary>
        [JsonProperty(PropertyName = "invoice_city")]
        public string InvoiceCity { get; set; }
        /// <summary>
        /// Dane do faktury - Kraj
        /// </summary>
        [JsonProperty(PropertyName = "invoice_country")]
        public string InvoiceCountry { get; set; }
        /// <summary>
        /// Dane do faktury - Kod kraju (2 znaki)
        /// </summary>
        [JsonProperty(PropertyName = "invoice_country_code")]
        public string InvoiceCountryCode { get; set; }
        /// <summary>
        /// Czy klient podał dane do faktury (0/1)
        /// </summary>
        [JsonProperty(PropertyName = "want_invoice")]
        public string WantInvoiceString { get; set; }
        /// <summary>
        /// Same conversion as PaymentMethodCodBool: null gives false, "1" gives true, and text that
        /// is not an integer throws FormatException each time the property is read.
        /// </summary>
        [JsonIgnore]
        public bool WantInvoiceBool { get { return Convert.ToBoolean(Convert.ToInt32(WantInvoiceString)); } }

        /// <summary>
        /// Extra fields are passed through as raw strings with no interpretation here.
        /// </summary>
        [JsonProperty(PropertyName = "extra_field_1")]
        public string ExtraField1 { get; set; }
        [JsonProperty(PropertyName = "extra_field_2")]
        public string ExtraField2 { get; set; }
        /// <summary>
        /// Strona na której zostało złożone zamówienie
        /// </summary>
        [JsonProperty(PropertyName = "order_page")]
        public string OrderPage { get; set; }
        /// <summary>
        /// Czy zamówienie wpełni skompletowane
        /// </summary>
        [JsonProperty(PropertyName = "pick_state")]
        public bool PickState { get; set; }
        /// <summary>
        /// Czy zamówienie jest w pełni spakowane
        /// </summary>
        [JsonProperty(PropertyName = "pack_state")]
        public bool PackState { get; set; }
        /// <summary>
        /// Lista produktów w zamówieniu
        /// </summary>
        [JsonProperty(PropertyName = "products")]
        public OrderProduct[] Products { get; set; }

        /// <summary>
        /// Only OrderId is compared, so any change to this rule must be mirrored in Equals(object)
        /// and GetHashCode to keep hashing consistent.
        /// </summary>
        public bool Equals(Order other)
        {
            if (other == null) return false;
            return (this.OrderId == other.OrderId);
        }

        public override bool Equals(Object obj)
        {
            var p = obj as Order;

            // Casting to object avoids calling an overloaded == operator, should one be added, and
            // keeps this a plain reference null check.
            if ((object)p == null) return false;

            return (p.OrderId == this.OrderId);
        }

        /// <summary>
        /// Hash matches Equals by depending only on OrderId; OrderId is mutable, so changing it
        /// while the order sits in a hash set loses the entry.
        /// </summary>
        public override int GetHashCode()
        {
            return this.OrderId.GetHashCode();
        }

    }
}
