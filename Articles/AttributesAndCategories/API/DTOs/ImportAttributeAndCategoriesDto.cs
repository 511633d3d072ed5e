/*
 * Plain settable pair of a category name and an attribute name, with no validation.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.API.DTOs {
	public class ImportAttributeAndCategoriesDto {
		public string CategoryName { get; set; }
		public string AttributeName { get; set; }
	}
}
