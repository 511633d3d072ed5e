/*
 * Rule that Attribute.ChangeName checks to cap an attribute name at 50 characters.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.Attribute
{
    public class AttributeNameMustBeEqualOrLessThanFiftyCharsLong : IBusinessRule
    {
        private readonly string _attributeName;

        public AttributeNameMustBeEqualOrLessThanFiftyCharsLong(string attributeName)
        {
            // Null is turned into an empty string so Length cannot throw. A null name therefore
            // passes here and is caught by AttributeNameMustNotBeEmpty.
            _attributeName = attributeName ?? "";
        }

        public string Message
        {
            get { return "Długość nazwy atrybutu nie może przekraczać 50 znaków."; }
        }

        public bool IsBroken()
        {
            // A name of exactly 50 characters passes and 51 breaks. Length counts UTF-16 code
            // units, not visible characters.
            return (_attributeName.Length > 50);
        }
    }
}
