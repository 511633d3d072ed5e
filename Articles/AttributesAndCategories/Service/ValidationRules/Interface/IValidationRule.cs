/*
 * A single check: IsBroken reports a failure, and ValidationMessage explains it to the user.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Interface
{
    public interface IValidationRule
    {
        bool IsBroken();
        string ValidationMessage { get; }
    }
}
