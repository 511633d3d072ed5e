namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface
{
    /// <summary>
    /// Source of new entity ids, called once per constructed entity.
    /// </summary>
    public interface IIdGenerator
    {
        int GenerateId();
    }

    /// <summary>
    /// Source of new attribute ids.
    /// </summary>
    public interface IAttributeIdGenerator : IIdGenerator
    {
    }

    /// <summary>
    /// Source of new category ids.
    /// </summary>
    public interface ICategoryIdGenerator : IIdGenerator
    {
    }
}
