/*
 * Exception that the CheckRules overloads throw when one or more rules in a set are broken. Its
 * message lists every broken Message, one per line.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules
{
    [Serializable]
    public class BusinessRulesValidationResultException : Exception
    {
        /// <summary>
        /// Holds the name of the method that called CheckRules, taken from the stack trace.
        /// </summary>
        public string BusinessOperationRulesNameSet { get; set; }

        public BusinessRulesValidationResultException(string message, string businessOperationRulesNameSet)
            : base(message)
        {
            BusinessOperationRulesNameSet = businessOperationRulesNameSet;
        }
    }
}
