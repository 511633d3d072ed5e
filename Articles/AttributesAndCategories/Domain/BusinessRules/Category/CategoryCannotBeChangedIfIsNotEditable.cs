/*
 * Guard rule that Category checks before renaming or deleting. It reports broken when the category
 * is not editable.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.Category
{
    public class CategoryCannotBeChangedIfIsNotEditable : IBusinessRule
    {
        private readonly bool _isEditable;

        public CategoryCannotBeChangedIfIsNotEditable(bool isEditable)
        {
            _isEditable = isEditable;
        }

        public string Message
        {
            get { return "Kategoria nie może zostać zmieniona."; }
        }

        public bool IsBroken()
        {
            // The flag is fixed in the constructor, so a later change to the category does not
            // affect this rule instance.
            return !_isEditable;
        }
    }
}
