namespace GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query
{
    /// <summary>
    /// Marks a query that a query handler takes.
    /// </summary>
    public interface IQuery
    {
    }
}
