/*
 * Contract every validation rule implements: a broken test paired with a user-facing message.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface
{
    public interface IBusinessRule
    {
        bool IsBroken();
        string Message { get; }
    }
}
