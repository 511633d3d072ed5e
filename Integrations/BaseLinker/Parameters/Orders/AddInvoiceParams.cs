using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using System.Linq;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    //order_id – order identifier for which invoices will be downloaded
    //series_id–numbering series identifier from which the invoice should be generated
    public class AddInvoiceParams : BaseLinkerOrdersRequestParams
    {
        /// <summary>
        /// Identifies the order to invoice and the numbering series for the new invoice.
        /// </summary>
        [JsonProperty(PropertyName = "order_id")]
        public int OrderId { get;  set; }

        [JsonProperty(PropertyName = "series_id")]

        public int SeriesId { get;  set; }
    }
}
