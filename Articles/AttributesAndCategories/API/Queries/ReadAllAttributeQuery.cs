using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Klasa reprezentująca polecenie odczytu wszystkich atrybutów
    /// </summary>
    public sealed class ReadAllAttributeQuery : IQuery
    {
    }
}
