/*
 * Rule that Category.ChangeName checks to require a category name with visible text.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.Category
{
    public class CategoryNameMustNotBeEmpty : IBusinessRule
    {
        private readonly string _categoryName;

        public CategoryNameMustNotBeEmpty(string categoryName)
        {
            _categoryName = categoryName;
        }

        public string Message
        {
            get { return "Kategoria musi posiadać Nazwę."; }
        }

        public bool IsBroken()
        {
            // Null, "" and whitespace-only text such as "  " all break. Text with surrounding
            // spaces passes.
            return (string.IsNullOrWhiteSpace(_categoryName));
        }
    }
}
