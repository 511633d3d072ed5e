/*
 * Rule that reports broken when no AttributeProjection instance was supplied. It lets callers
 * treat a missing attribute as a validation message instead of a null reference.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.ArticleMap
{
    public class AttributeMapAttributeMustExists : IBusinessRule
    {
        private readonly AttributeProjection _attribute;

        public AttributeMapAttributeMustExists(AttributeProjection attribute)
        {
            _attribute = attribute;
        }

        public string Message => "Atrybut musi istnieć.";

        /// <summary>
        /// Only a null reference counts as broken. A projection with Id 0 or an empty Name still
        /// passes.
        /// </summary>
        public bool IsBroken() => _attribute == null;
    }
}
