namespace GALBEVIA.Articles.AttributesAndCategories.API.Interface.Query {
    //TQuery typ zapytania
    //TResult typ rezultatu zapytania
    public interface IQueryHandler<TQuery, TResultData> {
        /// <summary>
        /// Returns the data the query asks for.
        /// </summary>
        TResultData Handle(TQuery query);
    }
}
