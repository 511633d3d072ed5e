using System;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    /// <summary>
    /// Invoice as exchanged with the platform; the three dates use the Unix timestamp converter.
    /// </summary>
    public class Invoice
    {
        /// <summary>
        /// ID faktury
        /// </summary>
        [JsonProperty(PropertyName = "invoice_id")]
        public int InvoiceId { get; set; }
        /// <summary>
        /// ID zamówienia
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get; set; }
        /// <summary>
        /// ID serii numeracji dokumentów sprzedaży
        /// </summary>
        [JsonProperty(PropertyName = "series_id")]
        public int SeriesId { get; set; }
        /// <summary>
        /// Typ dokumentu
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string InvoiceType { get; set; }
        /// <summary>
        /// Numer faktury
        /// </summary>
        [JsonProperty(PropertyName = "number")]
        public string Number { get; set; }
        /// <summary>
        /// ID dodatkowego sprzedawcy
        /// </summary>
        [JsonProperty(PropertyName = "sub_id")]
        public int SubId { get; set; }
        /// <summary>
        /// Miesiąc wystawienia (numer)
        /// </summary>
        [JsonProperty(PropertyName = "month")]
        public int Month { get; set; }
        /// <summary>
        /// Rok wystawienia (numer)
        /// </summary>
        [JsonProperty(PropertyName = "year")]
        public int Year { get; set; }
        /// <summary>
        /// Indywidualny człon numeru
        /// </summary>
        [JsonProperty(PropertyName = "postfix")]
        public string Postfix { get; set; }
        /// <summary>
        /// Data dodania faktury (timestamp)
        /// </summary>
        [JsonProperty(PropertyName = "date_add")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime DateAdd { get; set; }
        /// <summary>
        /// Data sprzedaży (timestamp)
        /// </summary>
        [JsonProperty(PropertyName = "date_sell")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime DateSell { get; set; }
        /// <summary>
        /// Termin płatności (timestamp)
        /// </summary>
        [JsonProperty(PropertyName = "date_pay_to")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime DatePayTo { get; set; }
        /// <summary>
        /// Kod waluty
        /// </summary>
        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }
        /// <summary>
        /// Wartość brutto
        /// </summary>
        [JsonProperty(PropertyName = "total_price_brutto")]
        public decimal TotalPriceBrutto { get; set; }
        /// <summary>
        /// Wartość netto
        /// </summary>
        [JsonProperty(PropertyName = "total_price_netto")]
        public decimal TotalPriceNetto { get; set; }
        /// <summary>
        /// Metoda płatności
        /// </summary>
        [JsonProperty(PropertyName = "payment")]
        public string Payment { get; set; }
        /// <summary>
        /// Dodatkowe informacje
        /// </summary>
        [JsonProperty(PropertyName = "additional_info")]
        public string AdditionalInfo { get; set; }
        /// <summary>
        /// Imię i nazwisko do faktury
        /// </summary>
        [JsonProperty(PropertyName = "invoice_fullname")]
        public string InvoiceFullname { get; set; }
        /// <summary>
        /// Nazwa firmy do faktury
        /// </summary>
        [JsonProperty(PropertyName = "invoice_company")]
        public string InvoiceCompany { get; set; }
        /// <summary>
        /// NIP do faktury
        /// </summary>
        [JsonProperty(PropertyName = "invoice_nip")]
        public string InvoiceNip { get; set; }
        /// <summary>
        /// Adres do faktury
        /// </summary>
        [JsonProperty(PropertyName = "invoice_address")]
        public string InvoiceAddress { get; set; }
        /// <summary>
        /// Kod pocztowy do faktury
        /// </summary>
        [JsonProperty(PropertyName = "invoice_postcode")]
        public string InvoicePostcode { get; set; }
        /// <summary>
        /// Miasto do faktury
        /// </summary>
        [JsonProperty(PropertyName = "invoice_city")]
        public string InvoiceCity { get; set; }
        /// <summary>
        /// Kraj do faktury
        /// </summary>
        [JsonProperty(PropertyName = "invoice_country")]
        public string InvoiceCountry { get; set; }
        /// <summary>
        /// Kod kraju do faktury (2 znaki)
        /// </summary>
        [JsonProperty(PropertyName = "invoice_country_code")]
        public string InvoiceCountryCode { get; set; }
        /// <summary>
        /// Dane sprzedawcy (html)
        /// </summary>
        [JsonProperty(PropertyName = "seller")]
        public string Seller { get; set; }
        /// <summary>
        /// ID faktury którą koryguje
        /// </summary>
        [JsonProperty(PropertyName = "correcting_to_invoice_id")]
        public int CorrectingToInvoiceId { get; set; }
        /// <summary>
        /// Przyczyna korekty
        /// </summary>
        [JsonProperty(PropertyName = "correcting_reason")]
        public string CorrectingReason { get; set; }
        /// <summary>
        /// Czy faktura koryguje pozycje
        /// </summary>
        [JsonProperty(PropertyName = "correcting_items")]
        public bool CorrectingItems { get; set; }
        /// <summary>
        /// Czy faktura koryguje dane nabywcy
        /// </summary>
        [JsonProperty(PropertyName = "correcting_data")]
        public bool CorrectingData { get; set; }
        /// <summary>
        /// Numer faktury z księgowości
        /// </summary>
        [JsonProperty(PropertyName = "external_invoice_number")]
        public string ExternalInvoiceNumber { get; set; }
        /// <summary>
        /// Waluta faktury walutowej
        /// </summary>
        [JsonProperty(PropertyName = "exchange_currency")]
        public string ExchangeCurrency { get; set; }
        /// <summary>
        /// Kurs faktury walutowej
        /// </summary>
        [JsonProperty(PropertyName = "exchange_rate")]
        public decimal? ExchangeRate { get; set; }
        /// <summary>
        /// Data dla kursu faktury walutowej
        /// </summary>
        [JsonProperty(PropertyName = "exchange_date")]
        public string ExchangeDate { get; set; }
        /// <summary>
        /// Informacja dla faktury walutowej
        /// </summary>
        [JsonProperty(PropertyName = "exchange_info")]
        public string ExchangeInfo { get; set; }
        /// <summary>
        /// Indywidualne ID faktury w systemie klienta
        /// </summary>
        [JsonProperty(PropertyName = "external_id", NullValueHandling = NullValueHandling.Ignore)]
        public int ExternalId { get; set; }
        /// <summary>
        /// Lista faktury
        /// </summary>
        [JsonProperty(PropertyName = "items")]
        public InvoiceItem[] Items { get; set; }
    }
}
