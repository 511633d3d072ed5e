/*
 * Exception describing a single broken validation rule. Besides the standard message and
 * inner-exception constructors, one overload stores the rule's name in the settable
 * ViewValidationRuleName, which otherwise stays null.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Exceptions
{
    public class ViewValidationRuleException : Exception
    {
        public string ViewValidationRuleName { get; set; }

        public ViewValidationRuleException() : base()
        {

        }

        public ViewValidationRuleException(string message) : base(message)
        {

        }

        public ViewValidationRuleException(string message, Exception innerException) : base(message, innerException)
        {

        }

        public ViewValidationRuleException(string message, string viewValidationRuleName) : base(message)
        {
            ViewValidationRuleName = viewValidationRuleName;
        }

    }
}
