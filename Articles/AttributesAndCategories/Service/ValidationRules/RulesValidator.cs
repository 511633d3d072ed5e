/*
 * Keeps a list of rules and evaluates them. It collects the message of every broken rule and
 * throws a single ViewValidationRulesException with those messages joined by newlines, and throws
 * nothing when all rules pass. CheckRules() checks the stored rules, and the string overload sets
 * the operation name first. CheckRule and the two-argument CheckRules check the rules passed to
 * them and leave the stored list untouched.
 */
using System;
using System.Collections.Generic;
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Exceptions;
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules
{
    public class RulesValidator : IValidationRulesKeeper
    {
        /// <summary>
        /// Created by the first AddRule call.
        /// </summary>
        protected List<IValidationRule> _rules;
        private string _operationName { get; set; }

        public void AddRule(IValidationRule rule)
        {
            if (_rules == null)
            {
                _rules = new List<IValidationRule>();
            }
            // Contains uses the rule's Equals, which the rule classes here do not override. Only
            // the very same instance is skipped, and two separate rules holding equal values are
            // both kept.
            if (!_rules.Contains(rule))
            {
                _rules.Add(rule);
            }
        }

        public void CheckRules(string viewValidationRulesOperationNameSet)
        {
            // The name stays on the instance and is reused by later parameterless CheckRules
            // calls.
            _operationName = viewValidationRulesOperationNameSet;
            CheckRules();
        }

        public void CheckRules()
        {
            var validationMessages = new List<string>();
            // Rules run in the order they were added, so their messages appear in that order.
            foreach (var rule in _rules)
            {
                if (rule.IsBroken())
                {
                    validationMessages.Add(rule.ValidationMessage);
                }
            }
            if (validationMessages.Count == 0)
                return;

            string operationName;
            if (!string.IsNullOrWhiteSpace(_operationName))
            {
                operationName = _operationName;
            }
            else
            {
                // With no name set, frame 1 of the stack trace is the method that called this one.
                // When the call came through the string overload with a blank name, that frame is
                // the string overload itself.
                var method = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod();
                operationName = method.Name;
            }
            throw new ViewValidationRulesException(string.Join("\n", validationMessages), operationName);
        }

        /// <summary>
        /// Throws straight away for one broken rule, using the fixed operation name "rule".
        /// </summary>
        public void CheckRule(IValidationRule rule)
        {
            if (rule.IsBroken())
            {
                throw new ViewValidationRulesException(rule.ValidationMessage, "rule");
            }
        }

        public void CheckRules(IEnumerable<IValidationRule> rules, string viewValidationRulesOperationNameSet)
        {
            // A null sequence is treated as nothing to check and passes.
            if (rules == null)
                return;

            var validationMessages = new List<string>();
            foreach (var rule in rules)
            {
                if (rule.IsBroken())
                {
                    validationMessages.Add(rule.ValidationMessage);
                }
            }
            if (validationMessages.Count == 0)
                return;
            else
                throw new ViewValidationRulesException(string.Join("\n", validationMessages.ToArray()), viewValidationRulesOperationNameSet);
        }
    }
}
