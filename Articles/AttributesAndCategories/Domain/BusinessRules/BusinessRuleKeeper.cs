/*
 * Base class for domain models that validate rules before changing their own state. CheckRule
 * tests one rule and throws BusinessRuleValidationException at the first broken one. The
 * CheckRules overloads evaluate every rule in a set, join all broken messages with newlines, and
 * throw one BusinessRulesValidationResultException named after the calling method. The
 * parameterless CheckRules works on the list built up through AddRule.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.BusinessRules
{
    public abstract class BusinessRuleKeeper
    {
        /// <summary>
        /// Created lazily by AddRule, so it stays null until the first rule is added.
        /// </summary>
        protected List<IBusinessRule> _rules;

        protected void AddRule(IBusinessRule rule)
        {
            if (_rules == null)
            {
                _rules = new List<IBusinessRule>();
            }

            // Contains uses Equals, and the rule classes shown do not override it, so only the
            // very same instance is skipped as a duplicate.
            if (!_rules.Contains(rule))
            {
                _rules.Add(rule);
            }
        }

        protected void CheckRules()
        {
            List<string> brokenRules = new List<string>();

            foreach (var rule in _rules)
            {
                if (rule.IsBroken())
                {
                    brokenRules.Add(rule.Message);
                }
            }

            if (brokenRules.Count == 0) return;

            // Frame 0 is CheckRules itself and frame 1 is its caller. A failure inside
            // Attribute.ChangeName is therefore reported with operation "ChangeName".
            var method = new StackTrace().GetFrame(1).GetMethod();
            var operation = method.Name;
            throw new BusinessRulesValidationResultException(String.Join("\n", brokenRules.ToArray()), operation);
        }

        /// <summary>
        /// Throws on the first broken rule. When a caller makes several CheckRule calls in a row,
        /// any rules after a failing one are never evaluated.
        /// </summary>
        protected void CheckRule(IBusinessRule rule)
        {
            if (rule.IsBroken())
            {
                throw new BusinessRuleValidationException(rule.Message, "rule");
            }
        }

        protected void CheckRules(IEnumerable<IBusinessRule> rules)
        {
            // A null sequence is treated as an empty set of rules and passes without throwing.
            if (rules == null) return;

            List<string> brokenRules = new List<string>();

            foreach (var rule in rules)
            {
                if (rule.IsBroken())
                {
                    brokenRules.Add(rule.Message);
                }
            }

            if (brokenRules.Count == 0) return;

            var method = new StackTrace().GetFrame(1).GetMethod();
            var operation = method.Name;
            throw new BusinessRulesValidationResultException(String.Join("\n", brokenRules.ToArray()), operation);
        }
    }
}
