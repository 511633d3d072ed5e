using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Query odczytu pojedynczej kategorii na podstawowie identyfikatora
    /// </summary>
    public sealed class ReadByIdSingleCategoryQuery : IQuery
    {
        public int Id { get; private set; }

        public ReadByIdSingleCategoryQuery(int id)
        {
            // Zero or negative ids are accepted here; the query handler rejects them.
            Id = id;
        }
    }
}
