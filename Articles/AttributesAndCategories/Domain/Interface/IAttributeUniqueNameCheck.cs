/*
 * Contract for asking whether an attribute name is already used, optionally narrowed by category
 * id.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface
{
    public interface IAttributeUniqueNameCheck
    {
        bool AttributeNameExists(string name, int? categoryId, bool selrotro = false);
    }
}
