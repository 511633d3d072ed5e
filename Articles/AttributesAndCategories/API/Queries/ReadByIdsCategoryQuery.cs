/*
 * Carries the category ids for a read by ids.
 */
using System.Collections.Generic;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Queries
{
    /// <summary>
    /// Query odczytu kategorii na podstawie identyfikatorów
    /// </summary>
    public sealed class ReadByIdsCategoryQuery : IQuery
    {
        public IEnumerable<int> Ids { get; private set; }

        public ReadByIdsCategoryQuery(IEnumerable<int> ids)
        {
            // The sequence is stored by reference without checks; a null Ids is only rejected
            // later, by the category query handler, with ArgumentException.
            Ids = ids;
        }
    }
}
