/*
 * Rule used by ArticleToAttributeMap that lets a null attribute id pass and rejects any id that is
 * present but not positive.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.ArticleMap
{
    public class AttributeMapAttributeIdMustHaveCorrectValue : IBusinessRule
    {
        private readonly int? _attributeId;

        public AttributeMapAttributeIdMustHaveCorrectValue(int? attributeId)
        {
            _attributeId = attributeId;
        }

        public string Message => "Identyfikator Atrybutu musi posiadać prawidłową wartość.";

        /// <summary>
        /// Null passes, which lets ChangeAttributeAssignation clear the link. For example, 0 or -3
        /// break the rule, while 7 passes.
        /// </summary>
        public bool IsBroken() => _attributeId is not null && _attributeId <= 0;
    }
}
