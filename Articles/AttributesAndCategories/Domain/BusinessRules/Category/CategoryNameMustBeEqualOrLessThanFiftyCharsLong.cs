/*
 * Rule that Category.ChangeName checks to cap a category name at 50 characters.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.Category
{
    public class CategoryNameMustBeEqualOrLessThanFiftyCharsLong : IBusinessRule
    {
        private readonly string _categoryName;

        public CategoryNameMustBeEqualOrLessThanFiftyCharsLong(string categoryName)
        {
            // Null becomes an empty string so Length cannot throw. A null name passes here and is
            // caught by CategoryNameMustNotBeEmpty.
            _categoryName = categoryName ?? "";
        }

        public string Message
        {
            get { return "Długość nazwy kategorii nie może przekraczać 50 znaków."; }
        }

        public bool IsBroken()
        {
            // Exactly 50 characters passes and 51 breaks. Length counts UTF-16 code units.
            return (_categoryName.Length > 50);
        }
    }
}
