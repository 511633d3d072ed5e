/*
 * Filters for an invoice query. Every member is nullable, so a caller sets only the criteria it
 * needs: one invoice, one order, a start date, a start id, a series or the external invoices flag.
 */
using System;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class GetInvoicesParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "invoice_id")]
        public int? InvoiceId { get; set; }

        [JsonProperty(PropertyName = "order_id")]
        public int? OrderId { get; set; }

        /// <summary>
        /// When set, DateFrom passes through UnixDateTimeConverter.
        /// </summary>
        [JsonProperty(PropertyName = "date_from")]
        [JsonConverter(typeof (UnixDateTimeConverter))]
        public DateTime? DateFrom { get; set; }

        [JsonProperty(PropertyName = "id_from")]
        public int? IdFrom { get; set; }

        [JsonProperty(PropertyName = "series_id")]
        public int? SeriesId { get; set; }

        [JsonProperty(PropertyName = "get_external_invoices")]
        public bool? GetExternalInvoices { get; set; }
    }
}
