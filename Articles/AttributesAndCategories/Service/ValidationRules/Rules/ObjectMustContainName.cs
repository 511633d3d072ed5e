/*
 * Rule that fails for a null, empty or whitespace-only name, so "  " fails while " A " passes,
 * because the value is not trimmed. AttributeImport adds it for category and attribute names ahead
 * of the character and length rules, so its message comes first in the combined text.
 */
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Rules
{
    public class ObjectMustContainName : IValidationRule
    {
        private readonly string _objectName;
        private readonly string _objectNameDescription;

        public ObjectMustContainName(string objectName, string objectNameDesciption)
        {
            _objectName = objectName;
            _objectNameDescription = objectNameDesciption;
        }

        public string ValidationMessage => _objectNameDescription + " musi mieć nazwę!";

        public bool IsBroken()
        {
            return string.IsNullOrWhiteSpace(_objectName);
        }
    }
}
