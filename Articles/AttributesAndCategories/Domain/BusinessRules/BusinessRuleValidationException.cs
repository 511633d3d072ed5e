/*
 * Exception that CheckRule throws for a single broken rule. Its message is the rule's Message.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules
{
    [Serializable]
    public class BusinessRuleValidationException : Exception
    {
        /// <summary>
        /// CheckRule always fills this with the literal "rule".
        /// </summary>
        public string BusinessRuleName { get; set; }

        public BusinessRuleValidationException(string message, string businessRuleName)
            : base(message)
        {
            BusinessRuleName = businessRuleName;
        }
    }
}
