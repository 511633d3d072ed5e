/*
 * Collects rules through AddRule and evaluates either that collected set or a given one. In
 * RulesValidator, any broken rule leads to an exception, and the overloads differ in where the
 * operation name comes from.
 */
using System.Collections.Generic;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Interface
{
    public interface IValidationRulesKeeper
    {
        void AddRule(IValidationRule rule);
        void CheckRule(IValidationRule rule);
        void CheckRules();
        void CheckRules(IEnumerable<IValidationRule> rules, string viewValidationRulesOperationNameSet);
        void CheckRules(string viewValidationRulesOperationNameSet);
    }
}
