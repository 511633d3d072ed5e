/*
 * Holds the email address used to look up orders, sent under the email key.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class GetOrdersByEmailParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }
    }
}
