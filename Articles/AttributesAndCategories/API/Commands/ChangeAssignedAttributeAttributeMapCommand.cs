/*
 * Carries an article id and an optional attribute id for changing which attribute is assigned to
 * an article, and refuses non-positive ids when it is built.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Commands
{
    public sealed class ChangeAssignedAttributeAttributeMapCommand : ICommand
    {
        public int ArticleId { get; }
        public int? AttributeId { get; }

        public ChangeAssignedAttributeAttributeMapCommand(int articleId, int? attributeId)
        {
            if(articleId <= 0)
            {
                throw new ArgumentOutOfRangeException("Niepoprawna Wartość Parametru articleId");
            }

            // A null attributeId passes, since a lifted comparison with null is false; only 0 or a
            // negative value throws.
            if(attributeId <= 0)
            {
                throw new ArgumentOutOfRangeException("Niepoprawna Wartość Parametru attributeId");
            }
            
            ArticleId = articleId;
            AttributeId = attributeId;
        }
    }
}
