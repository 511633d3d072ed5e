using System.Collections.Generic;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model.ReadModels;

namespace GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Service
{
    /// <summary>
    /// Provides method to get new articles which arent mapped with attributes id DB.
    /// </summary>
    public interface IArticleService
    {
        /// <summary>
        /// Reads from database articles without mapped attributes.
        /// </summary>
        /// Prefixes read by this method must by in filtered collection (filtered by this service).
        /// <param name="prefixes">Filtered list of prefixes (this list must match filtered prefixes by this service).</param>
        /// <param name="activeOnly"></param>
        /// <returns></returns>
        List<ArticleVM> GetNotMapped(IEnumerable<string> prefixes, bool activeOnly = false);
    }
}
