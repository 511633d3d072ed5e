/*
 * Optional receipt series filter; SeriesId is nullable, so it can be left unset.
 */
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters.Orders
{
    public class GetNewReceiptsParams : BaseLinkerOrdersRequestParams
    {
        [JsonProperty(PropertyName = "series_id")]
        public int? SeriesId { get; set; }
    }
}
