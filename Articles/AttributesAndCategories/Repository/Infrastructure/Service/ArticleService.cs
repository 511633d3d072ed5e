/*
 * Finds articles in artykul whose prefiks is one of the given prefixes and that have no row in
 * artykul_atrybut_map, that is, articles not yet linked to any attribute. It can optionally limit
 * the result to active articles, and it orders the result by prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Service;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model.ReadModels;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Extensions;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure.Service
{
    public class ArticleService : IArticleService
    {
        public List<ArticleVM> GetNotMapped(IEnumerable<string> prefixes, bool activeOnly = false)
        {
            // A null list, or any null or empty prefix, returns an empty list without touching the
            // database.
            if (prefixes == null || prefixes.Any(p => string.IsNullOrEmpty(p)))
            {
                return new List<ArticleVM>();
            }

            try
            {

                string sqlQuery = new StringBuilder().AppendLines("SELECT ",
                    "\ta.art_id AS Id, ",
                    "\ta.prefiks AS Prefix, ",
                    "\ta.indeks AS Index, ",
                    "\ta.prefiks_indeks AS PrefixIndex ",
                    "FROM artykul AS a ",
                    "/**where**/",
                    "/**orderby**/").ToString();

                var builder = new SqlBuilder();
                var template = builder.AddTemplate(sqlQuery);

                if (activeOnly)
                {
                    // Active articles carry the text flag 'T' in aktywny. Without activeOnly,
                    // inactive articles are included too.
                    builder.Where("a.aktywny = :IsActive",
                        new { IsActive = "T" });
                }

                builder.Where("a.prefiks IN :Prefikses",
                        new { Prefikses = prefixes });

                builder.Where("NOT EXISTS (SELECT aam.art_id FROM artykul_atrybut_map aam WHERE aam.art_id = a.art_id)");

                // The ordering uses the output alias Prefix, which PostgreSQL accepts in ORDER BY.
                // Articles that share a prefix have no set order among themselves.
                builder.OrderBy("Prefix");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // ToList reads every row before the connection is closed and gives the caller
                    // a list it can change.
                    return activeConnection.Query<ArticleVM>(template.RawSql, template.Parameters)
                        .ToList();
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Nie udało się pobrać artykułów nie mających atrybutów w ArticleService"
                    , exc);

                throw exc;
            }
        }
    }
}
