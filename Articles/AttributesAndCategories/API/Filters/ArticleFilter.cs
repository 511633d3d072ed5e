/*
 * Mutable set of optional article filter criteria; the full constructor takes categoryId first and
 * name third, and the parameterless one leaves every property null.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.API.Filters {
	
	public class ArticleFilter {
		public string Name { get; set; }
		public int? CategoryId { get; set; }
		public int[] AttributesIds { get; set; }
        public string PrefixIndex { get; set; }
		
		public ArticleFilter(int? categoryId = null, 
							 int[] attributesIds = null, 
							 string name = null,
                             string prefixIndex = null) {
			Name = name;
            CategoryId = categoryId;
            AttributesIds = attributesIds;
            PrefixIndex = prefixIndex;
		}
		
        public ArticleFilter() {}
	}
}
