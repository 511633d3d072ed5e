using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Query odczytujące listę Atrybutów przypisanych do kategorii
    /// </summary>
    public sealed class ReadAttributesByCategoryId : IQuery
    {
        public int CategoryId { get; }

        public ReadAttributesByCategoryId(int categoryId)
        {
            // The category id is not validated here, so zero or negative values reach the handler.
            CategoryId = categoryId;
        }
    }
}
