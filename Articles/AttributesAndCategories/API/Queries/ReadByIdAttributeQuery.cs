using System.Collections.Generic;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Klasa reprezentująca polecenie odczytu informacji na temat atrybutów na podstawie identyfikatorów
    /// </summary>
    public sealed class ReadByIdAttributeQuery : IQuery
    {

        /// <summary>
        /// Identyfikatory atrybutów
        /// </summary>
        public IEnumerable<int> Ids { get; private set; }

        /// <summary>
        /// Konstruktor klasy reprezentującej polecenie odczytu informacji na temat atrybutów na podstwaie identyfikatorów
        /// </summary>
        /// <param name="ids">Identyfikatory atrybutów</param>
        public ReadByIdAttributeQuery(IEnumerable<int> ids)
        {
            // The sequence is kept without copying or enumerating, so a lazy source is evaluated
            // later by the handler, possibly more than once.
            Ids = ids;
        }
    }
}
