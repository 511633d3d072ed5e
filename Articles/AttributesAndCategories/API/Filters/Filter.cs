/*
 * Mutable bag of optional criteria for article queries: prefix, index, article name, category,
 * attribute and an assigned flag. The parameterless constructor leaves all of them null.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.API.Filters {
	public class Filter {
        public string Prefix { get; set; }
        public string Index { get; set; }
        public string ArticleName { get; set; }
        public int? CategoryId { get; set; }
        public int? AttributeId { get; set; }
        public bool? Assigned  { get; set; }
        public Filter(string prefix, string index, string articleName, int? categoryId, int? attributeId, bool? assigned) {
            Prefix = prefix;
            Index = index;
            ArticleName = articleName;
            CategoryId = categoryId;
            AttributeId = attributeId;
            Assigned = assigned;
        }

        public Filter() {}
    }
}
