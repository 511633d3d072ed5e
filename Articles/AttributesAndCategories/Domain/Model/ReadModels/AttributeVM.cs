/*
 * Immutable read model with an attribute's id, name and owning category id.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Model.ReadModels
{
    public class AttributeVM
    {
        public int Id { get; }
        public string Name { get; }
        public int CategoryId { get; }

        public AttributeVM(int id, string name, int categoryId)
        {
            Id = id;
            Name = name;
            CategoryId = categoryId;
        }

        /// <summary>
        /// Properties are get-only, so this leaves Id 0, Name null and CategoryId 0.
        /// </summary>
        public AttributeVM()
        {

        }
    }
}
