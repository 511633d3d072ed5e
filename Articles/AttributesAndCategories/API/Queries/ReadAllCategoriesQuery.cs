using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Query odczytu kompletnej listy kategorii
    /// </summary>
    public sealed class ReadAllCategoriesQuery : IQuery
    {

    }
}
