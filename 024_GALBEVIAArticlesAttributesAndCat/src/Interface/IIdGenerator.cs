namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface
{
    /// <summary>
    /// Source of new entity ids, called once per constructed entity.
    /// </summary>
    public interface IIdGenerator
    {
        int GenerateId();
    }
}
