/*
 * Mutable read-side snapshot of a category: its id, its name and whether it may be edited. It can
 * be filled from a Category, from explicit values, or through setters.
 */
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Projections
{
    public class CategoryProjection
    {
        /// <summary>
        /// IsEditable is copied from Category, where it is true only when ExternalId is null.
        /// Passing a null category throws NullReferenceException.
        /// </summary>
        public CategoryProjection(Category category): this(category.Id, category.Name, category.IsEditable)
        {
        }
        public CategoryProjection(int id, string name, bool editable)
        {
            Id = id;
            Name = name;
            IsEditable = editable;
        }

        /// <summary>
        /// Leaves Id 0, Name null and IsEditable false until the setters fill them.
        /// </summary>
        public CategoryProjection()
        {
        }

        /// <summary>
        /// Identyfikator Kategorii
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Nazwa kategorii
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Kategoria podlega edycji.
        /// </summary>
        public bool IsEditable { get; set; }
    }
}
