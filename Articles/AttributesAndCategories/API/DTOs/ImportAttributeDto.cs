/*
 * Plain settable import row of category, attribute, prefix and index, with no validation.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.API.DTOs {
	public class ImportAttributeDto {
		public string CategoryName { get; set; }
		public string AttributeName { get; set; }
		public string Prefix { get; set; }
		public string Index { get; set; }
	}
}
