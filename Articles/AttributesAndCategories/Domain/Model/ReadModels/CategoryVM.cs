/*
 * Immutable read model holding a category's id and name.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Model.ReadModels
{
    public class CategoryVM
    {
        public int Id { get; }
        public string Name { get; }

        public CategoryVM(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Without Equals or GetHashCode overrides, two instances with equal Id are still different
        /// dictionary keys.
        /// </summary>
        public CategoryVM()
        {

        }
    }
}
