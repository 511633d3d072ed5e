/*
 * Mutable read-side snapshot of an attribute: its id, its name and whether it may be edited.
 */
namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Projections
{
    public class AttributeProjection
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsEditable { get; set; }

        public AttributeProjection() { }
    }
}
