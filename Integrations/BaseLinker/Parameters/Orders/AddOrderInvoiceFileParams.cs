using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    //invoice_id – invoice ID
    //file – file content (base64 encoding)
    //external_invoice_number – number of invoice in external warehouse

    public class AddOrderInvoiceFileParams : BaseLinkerOrdersRequestParams
    {
        /// <summary>
        /// Attaches a file to an existing invoice. File holds base64 content.
        /// </summary>
        [JsonProperty(PropertyName = "invoice_id")]
        public int InvoiceId { get; set; }
        [JsonProperty(PropertyName = "file")]
        public string File { get; set; }

        [JsonProperty(PropertyName = "external_invoice_number")]
        public string ExternalInvoiceNumber { get; set; }
    }
}
