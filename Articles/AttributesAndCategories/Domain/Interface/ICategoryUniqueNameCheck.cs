/*
 * Contract for asking whether a category name is already in use.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface
{
    public interface ICategoryUniqueNameCheck
    {
        bool CategoryNameExists(string name, bool selrotro = false);
    }
}
