/*
 * Rule that Attribute.ChangeName checks to require a name with visible text.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.Attribute
{
    public class AttributeNameMustNotBeEmpty : IBusinessRule
    {
        private readonly string _attributeName;

        public AttributeNameMustNotBeEmpty(string attributeName)
        {
            _attributeName = attributeName;
        }

        public string Message
        {
            get { return "Atrybut musi posiadać Nazwę."; }
        }

        public bool IsBroken()
        {
            // Null, "" and whitespace-only text such as "   " all break. Surrounding spaces are
            // allowed when there is other text.
            return (string.IsNullOrWhiteSpace(_attributeName));
        }
    }
}
