using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;
using GALBEVIA.Integrations.BaseLinker.Entities;
using System;

namespace GALBEVIA.Integrations.BaseLinker.Responses.Orders
{
    #region AddOrderInvoiceFile

    /// <summary>
    /// Carries only status. Check it for SUCCESS before treating the invoice file as attached.
    /// </summary>
    public class AddOrderInvoiceFileResponse : Response.ResponseBase
    {

    }

    #endregion

    #region SetOrderReceipt
    /// <summary>
    /// Carries only status, so success is known only from the status value.
    /// </summary>
    public class SetOrderReceiptResponse : Response.ResponseBase
    {

    }
    #endregion

    #region SetOrderPayment

    /// <summary>
    /// Carries only status. A payment change has no identifier to return here.
    /// </summary>
    public class SetOrderPaymentResponse : Response.ResponseBase
    {

    }
    #endregion

    #region DeleteOrderProduct

    /// <summary>
    /// Carries only status. Check for ERROR before assuming the product was removed.
    /// </summary>
    public class DeleteOrderProductResponse : Response.ResponseBase
    {
        
    }

    #endregion

    #region SetOrderProductFields

    /// <summary>
    /// Carries only status, so check SUCCESS before relying on the fields being updated.
    /// </summary>
    public class SetOrderProductFieldsResponse : Response.ResponseBase
    {

    }

    #endregion

    #region GetNewReceipts

    /// <summary>
    /// OrdersReceipt is null when the reply omits orders, as an error reply does, so check status
    /// first.
    /// </summary>
    public class GetNewReceiptsResponse : Response.ResponseBase
    {
        /// <summary>
        /// W przypadku poprawnego wykonania żądania zwrócony zostanie parametr orders zawierający wszystkie dostępne zamówienia. 
        /// Zawiera identyfikatory zamówień, które należy wykorzystać do wykonania akcji na konkretnym zamówieniu.
        /// </summary>
        [JsonProperty(PropertyName = "orders")]
        public OrderReceipt[] OrdersReceipt { get; set; }
    }
    #endregion

    #region AddInvoice

    /// <summary>
    /// InvoiceId stays 0 when the reply is an error, because invoice_id is then absent.
    /// </summary>
    public class AddInvoiceResponse : Response.ResponseBase
    {
        /// <summary>
        /// W przypadku poprawnego wykonania żądania zwrócony zostanie parametr invoice_id. 
        /// Zawiera identyfikator wystawionej faktury dla zamówienia.
        /// </summary>
        [JsonProperty(PropertyName = "invoice_id")]
        public int InvoiceId { get; set; }
    }
    #endregion

    #region AddOrderProduct

    /// <summary>
    /// OrderProductId stays 0 on an error reply. Treat 0 as "not added" only together with status.
    /// </summary>
    public class AddOrderProductResponse : Response.ResponseBase
    {
        /// <summary>
        /// W przypadku poprawnego wykonania żądania zwrócony zostanie parametr order_product_id. 
        /// Zawiera identyfikator dodanego produktu do zamówienia.
        /// </summary>
        [JsonProperty(PropertyName = "order_product_id")]
        public int OrderProductId { get; set; }

    }
    #endregion

    #region AddOrder
    /// <summary>
    /// OrderId stays 0 when the reply carries no order_id.
    /// </summary>
    public class AddOrderResponse : Response.ResponseBase
    {
        /// <summary>
        /// W przypadku poprawnego wykonania żądania zwrócony zostanie parametr order_id. 
        /// Zawiera identyfikator dodanego zamówienia.
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }
    }

    #endregion

    #region GetInvoices

    /// <summary>
    /// Invoices is null when the reply has no invoices key.
    /// </summary>
    public class GetInvoicesResponse : Response.ResponseBase
    {
        [JsonProperty(PropertyName = "invoices")]
        public Invoice[] Invoices { get; set; }
    }

    #endregion

    #region GetJournalList
    /// <summary>
    /// Logs is null when the reply has no logs key.
    /// </summary>
    public class GetJournalListResponse : Response.ResponseBase
    {
        [JsonProperty(PropertyName = "logs")]
        public OrderEventLog[] Logs { get; set; }
    }
    #endregion

    #region GetOrderPaymentsHistory

    /// <summary>
    /// Payments is null when the reply has no payments key.
    /// </summary>
    public class GetOrderPaymentsHistoryResponse : Response.ResponseBase
    {
        [JsonProperty(PropertyName = "payments")]
        public PaymentHistory[] Payments { get; set; }
    }
    #endregion

    #region GetOrdersByEmail
    /// <summary>
    /// Maps the orders key to OrderBase items, a different element type from
    /// GetOrdersByPhoneResponse.
    /// </summary>
    public class GetOrdersByEmailResponse : Response.ResponseBase
    {
        [JsonProperty(PropertyName = "orders")]
        public OrderBase[] OrdersBase { get; set; }
    }

    #endregion

    #region GetOrdersByPhone

    /// <summary>
    /// The same orders key is read into OrderByPhone items here.
    /// </summary>
    public class GetOrdersByPhoneResponse : Response.ResponseBase
    {
        [JsonProperty(PropertyName = "orders")]
        public OrderByPhone[] OrdersByPhone { get; set; }
    }
    #endregion

    #region GetOrders

    /// <summary>
    /// Orders is null on an error reply, so check status before iterating.
    /// </summary>
    public class GetOrdersResponse : Response.ResponseBase
    {
        /// <summary>
        /// W przypadku poprawnego wykonania żądania zwrócony zostanie parametr orders zawierający wszystkie dostępne zamówienia. 
        /// Zawiera identyfikatory zamówień, które należy wykorzystać do wykonania akcji na konkretnym zamówieniu.
        /// </summary>
        [JsonProperty(PropertyName = "orders")]
        public Order[] Orders { get; set; }
    }
    #endregion

    #region GetReceipt
    /// <summary>
    /// date_add arrives as Unix seconds and UnixDateTimeConverter turns it into a DateTime; e.g.
    /// 86400 gives one day after the epoch. exchange_date stays a raw string. The amounts are
    /// decimal to avoid binary rounding.
    /// </summary>
    public class GetReceiptResponse : Response.ResponseBase
    {
        /// <summary>
        /// W przypadku pomyślnego wykonania żądania zwrócony zostanie parametr receipt_id, zawierający unikalny numer rachunku w ramach kolejek rachunków.
        /// </summary>
        [JsonProperty(PropertyName = "receipt_id")]
        public int ReceiptId { get; set; }

        /// <summary>
        /// Unikalny identyfikator kolejki rachunków
        /// </summary>
        [JsonProperty(PropertyName = "series_id")]
        public int SeriesId { get; set; }

        /// <summary>
        /// Pełny numer rachunku
        /// </summary>
        [JsonProperty(PropertyName = "receipt_full_nr")]
        public string ReceiptFullNr { get; set; }

        /// <summary>
        /// Rok dodania rachunku. Parametr ma charakter techniczny, wykorzystywany jest do numeracji cyklicznej rachunków. Wartość nie ma wpływu na pole date_add.
        /// </summary>
        [JsonProperty(PropertyName = "year")]
        public int Year { get; set; }

        /// <summary>
        /// Miesiąc dodania rachunku. Parametr ma charakter techniczny, wykorzystywany jest do numeracji cyklicznej rachunków.
        /// </summary>
        [JsonProperty(PropertyName = "month")]
        public int Month { get; set; }

        /// <summary>
        /// Numer w miesiącu. Parametr ma charakter techniczny, wykorzystywany jest do numeracji cyklicznej rachunków.
        /// </summary>
        [JsonProperty(PropertyName = "sub_id")]
        public int SubId { get; set; }

        /// <summary>
        /// Identyfikator zamówienia, dla którego wystawiany jest rachunek.
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }

        /// <summary>
        /// Data dodania rachunku.
        /// </summary>
        [JsonProperty(PropertyName = "date_add")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime DateAdd { get; set; }

        /// <summary>
        /// Metoda płatności, któa figuruje na rachunku. Domyślnie przyjmowana wartość wybrana z konfiguracji systemu.
        /// </summary>
        [JsonProperty(PropertyName = "payment_method")]
        public string PaymentMethod { get; set; }

        /// <summary>
        /// NIP dla przedsiębiorców na rachunkach z zamówień z firm.
        /// </summary>
        [JsonProperty(PropertyName = "nip")]
        public string Nip { get; set; }

        /// <summary>
        /// Kod waluty.
        /// </summary>
        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Łączna kwota brutto.
        /// </summary>
        [JsonProperty(PropertyName = "total_price_brutto")]
        public decimal TotalPriceBrutto { get; set; }

        /// <summary>
        /// Numer zewnętrzny rachunku.
        /// </summary>
        [JsonProperty(PropertyName = "external_receipt_number")]
        public string ExternalReceiptNumber { get; set; }

        /// <summary>
        /// Kod waluty przeliczeniowej. Obsługiwane kody walut.
        /// </summary>
        [JsonProperty(PropertyName = "exchange_currency")]
        public string ExchangeCurrency { get; set; }

        /// <summary>
        /// Kurs waluty przeliczanej nlub PLN w stosunku do waluty wybranej jako exchange_currency.
        /// </summary>
        [JsonProperty(PropertyName = "exchange_rate")]
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// Data kursu.
        /// </summary>
        [JsonProperty(PropertyName = "exchange_date")]
        public string ExchangeDate { get; set; }

        /// <summary>
        /// Informacja o kursie.
        /// </summary>
        [JsonProperty(PropertyName = "exchange_info")]
        public string ExchangeInfo { get; set; }

        /// <summary>
        /// Tablica pozycji zakupionych w zamówieniu.
        /// </summary>
        [JsonProperty(PropertyName = "items")]
        public ReceiptItem[] Items { get; set; }

    }

    #endregion

    #region GetSeries
    /// <summary>
    /// Series is null when the reply has no series key.
    /// </summary>
    public class GetSeriesResponse : Response.ResponseBase
    {
        /// <summary>
        /// W przypadku pomyślnego wykonania żądania zwrócony zostanie parametr series zawierający tablicę serii rachunków.
        /// </summary>
        [JsonProperty(PropertyName = "series")]
        public Series[] Series { get; set; }
    }
    #endregion

    #region GetOrderStatusList

    /// <summary>
    /// Statuses is null when the reply has no statuses key.
    /// </summary>
    public class GetOrderStatusListResponse : Response.ResponseBase
    {
        [JsonProperty(PropertyName = "statuses")]
        public OrderStatus[] Statuses { get; set; }
    }

    #endregion

    #region SetOrderFields

    /// <summary>
    /// Carries only status. An ERROR means no order fields were changed by this reply's call.
    /// </summary>
    public class SetOrderFieldsResponse : Response.ResponseBase
    {

    }
    #endregion

    #region SetOrderStatus
    /// <summary>
    /// Carries only status, so success is known only from the status value.
    /// </summary>
    public class SetOrderStatusResponse : Response.ResponseBase
    {

    }
    #endregion

   
}
