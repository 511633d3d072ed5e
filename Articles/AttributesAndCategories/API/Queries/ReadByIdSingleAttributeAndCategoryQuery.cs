using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Klasa reprezentująca polecenie odczytu informacji na temat atrybutu wraz  z listą kategorii o do których jest przypisany
    /// </summary>
    public sealed class ReadByIdSingleAttributeAndCategoryQuery : IQuery
    {

       /// <summary>
       /// Identyfikator artybutu
       /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Konstruktor klasy reprezentującej polecenie odczytu informacji na temat atrybutu wraz  z listą kategorii o do których jest przypisany
        /// </summary>
        /// <param name="id">Identyfikator artybutu</param>
        public ReadByIdSingleAttributeAndCategoryQuery(int id)
        {
            // The id is stored without range checks; a zero or negative value is passed on as is.
            Id = id;
        }
    }
}
