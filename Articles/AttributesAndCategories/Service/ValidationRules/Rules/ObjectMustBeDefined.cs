/*
 * Rule that fails when the value is null, empty or only whitespace, as string.IsNullOrWhiteSpace
 * decides, so "  " and "\t" both fail. AttributeImport uses it for prefix and index, where only
 * presence is checked. Its test is the same as ObjectMustContainName's, and only the message
 * differs.
 */
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Rules
{
    public class ObjectMustBeDefined : IValidationRule
    {
        private readonly string _objectName;
        private readonly string _objectNameDescription;

        public ObjectMustBeDefined(string objectName, string objectNameDesciption)
        {
            _objectName = objectName;
            _objectNameDescription = objectNameDesciption;
        }

        public string ValidationMessage => _objectNameDescription + " musi posiadać wartość!";

        public bool IsBroken()
        {
            return string.IsNullOrWhiteSpace(_objectName);
        }
    }
}
