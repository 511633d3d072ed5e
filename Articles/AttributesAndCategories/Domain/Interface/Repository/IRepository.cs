namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository
{
    /// <summary>
    /// Marks a repository or read service of the domain.
    /// </summary>
    public interface IRepository
    {
    }
}
