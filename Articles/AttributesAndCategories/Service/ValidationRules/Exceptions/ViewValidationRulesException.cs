/*
 * Exception carrying the combined messages of one or more broken rules, with
 * ViewValidationRulesOperationNameSet naming the check that produced them. RulesValidator throws
 * it with the messages joined by newlines, and AttributeImport catches it per record and shows its
 * Message. The name stays null when a constructor without it is used.
 */
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Exceptions
{
    public class ViewValidationRulesException : Exception
    {
        public string ViewValidationRulesOperationNameSet { get; set; }

        public ViewValidationRulesException() : base()
        {

        }

        public ViewValidationRulesException(string message) : base(message)
        {

        }

        public ViewValidationRulesException(string message, Exception innerException) : base(message, innerException)
        {

        }

        public ViewValidationRulesException(string message, string viewValidationRulesOperationNameSet) : base(message)
        {
            this.ViewValidationRulesOperationNameSet = viewValidationRulesOperationNameSet;
        }
    }
}
