/*
 * Guard rule that Attribute checks before ChangeName, ChangeCategory and Delete. It reports broken
 * when the attribute is not editable.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.Attribute
{
    public class AttributeCannotBeChangedIfIsNotEditable : IBusinessRule
    {
        private readonly bool _isEditable;

        public AttributeCannotBeChangedIfIsNotEditable(bool isEditable)
        {
            _isEditable = isEditable;
        }

        public string Message
        {
            get { return "Atrybut nie może zostać zmieniony."; }
        }

        public bool IsBroken()
        {
            // The flag is captured in the constructor, so a later change to the attribute does not
            // affect an existing rule instance.
            return !_isEditable;
        }
    }
}
