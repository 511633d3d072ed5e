/*
 * Rule that Attribute.ChangeCategory checks so that a new category id is positive.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.Attribute
{
    public class AttributeCategoryIdMustHaveCorrectValue : IBusinessRule
    {
        private readonly int _categoryId;

        public AttributeCategoryIdMustHaveCorrectValue(int categoryId)
        {
            _categoryId = categoryId;
        }

        public string Message
        {
            get { return "Identyfikator Kategorii musi mieć prawidłową wartość."; }
        }

        public bool IsBroken()
        {
            // Zero and negative ids break the rule: 0 and -1 fail, 1 passes. It does not check
            // that the category actually exists.
            return (_categoryId <= 0);
        }
    }
}
