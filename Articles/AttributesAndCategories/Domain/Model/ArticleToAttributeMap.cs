/*
 * Entity that links one article to at most one attribute. ArticleId is fixed at construction.
 * AttributeId changes only through ChangeAttributeAssignation, which validates the value with the
 * single-rule CheckRule before assigning it. A rejected value leaves the previous assignment in
 * place.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules;
using GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules.ArticleMap;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Model
{
    public class ArticleToAttributeMap : BusinessRuleKeeper
    {
        #region Properties
        /// <summary>
        /// Identifikator paczki produktu  (nie numer indeksu)
        /// </summary>
        public int ArticleId { get; }
        /// <summary>
        /// Identyfikator Atrybutu (może być NULL)
        /// </summary>
        public int? AttributeId { get; private set; }

        #endregion

        public ArticleToAttributeMap(int articleId)
        {
            ArticleId = articleId;
        }

        /// <summary>
        /// Leaves ArticleId at 0 and AttributeId null.
        /// </summary>
        public ArticleToAttributeMap()
        {

        }

        #region State changing methods
        /// <summary>
        /// Zmiana Atrybutu
        /// </summary>
        /// <param name="attributeId"></param>
        public void ChangeAttributeAssignation(int? attributeId)
        {
            // Null or any positive id passes. An id of 0 throws BusinessRuleValidationException
            // before the assignment. The attribute's existence is not checked here.
            CheckRule(new AttributeMapAttributeIdMustHaveCorrectValue(attributeId));

            AttributeId = attributeId;
        }
        #endregion
    }
}
