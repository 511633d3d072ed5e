/*
 * Holds optional product-list filters and turns them into one flat JSON object whose keys all
 * start with filter_. Any string or nullable property left null is dropped from the output, so
 * only the filters a caller sets reach the request. GetProductsListParams serializes an instance,
 * then appends the storage id and page to the same object.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using System;

namespace GALBEVIA.Integrations.BaseLinker.Parameters
{
    public class Filters
    {
        [JsonProperty(PropertyName = "filter_category_id", NullValueHandling = NullValueHandling.Ignore)]
        public string CategoryId { get; set; }

        /// <summary>
        /// Marked obsolete, so using it gives a compiler warning, but a set value is still
        /// serialized like any other filter.
        /// </summary>
        [Obsolete]
        [JsonProperty(PropertyName = "filter_limit", NullValueHandling = NullValueHandling.Ignore)]
        public string Limit { get; set; }

        [JsonProperty(PropertyName = "filter_sort", NullValueHandling = NullValueHandling.Ignore)]
        public SortEnum Sort { get; set; }

        [JsonProperty(PropertyName = "filter_id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "filter_ean", NullValueHandling = NullValueHandling.Ignore)]
        public string Ean { get; set; }

        [JsonProperty(PropertyName = "filter_sku", NullValueHandling = NullValueHandling.Ignore)]
        public string Sku { get; set; }

        [JsonProperty(PropertyName = "filter_name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Nullable so that an unset price bound is left out of the JSON instead of being sent as
        /// 0.
        /// </summary>
        [JsonProperty(PropertyName = "filter_price_from", NullValueHandling = NullValueHandling.Ignore)]
        public float? PriceFrom { get; set; }

        [JsonProperty(PropertyName = "filter_price_to", NullValueHandling = NullValueHandling.Ignore)]
        public float? PriceTo { get; set; }

        [JsonProperty(PropertyName = "filter_quantity_from", NullValueHandling = NullValueHandling.Ignore)]
        public int? QuantityFrom { get; set; }

        [JsonProperty(PropertyName = "filter_quantity_to", NullValueHandling = NullValueHandling.Ignore)]
        public int? QuantityTo { get; set; }

        [JsonProperty(PropertyName = "filter_available", NullValueHandling = NullValueHandling.Ignore)]
        public int? Available { get; set; }

        /// <summary>
        /// Uses default serializer settings, so the per-property NullValueHandling attributes alone
        /// decide which keys are dropped.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
