using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Klasa reprezentująca polecenie odczytu informacji na temat atrybutu na podstawie identyfikatora
    /// </summary>
    public sealed class ReadByIdSingleAttributeQuery : IQuery
    {

       /// <summary>
       /// Identyfikator atrybutu
       /// </summary>
        public int Id { get; private set; }


        /// <summary>
        /// Konstruktor klasy reprezentującej polecenie odczytu informacji na temat atrybutu na podstwaie identyfikatora
        /// </summary>
        /// <param name="id">Identyfikator atrybutu</param>
        public ReadByIdSingleAttributeQuery(int id)
        {
            // The id is stored without checking; any range rule is left to whoever handles the
            // query.
            Id = id;
        }
    }
}
