using System;
using System.Data;
using System.Reflection;
using System.Text;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Extensions;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure
{
    public class CategoryUniqueNameValidator : ICategoryUniqueNameCheck
    {

        /// <summary>
        /// selrotro selects which population is checked: imported rows (external_id set) or local
        /// rows (external_id null), so the same name may exist once in each.
        /// </summary>
        public bool CategoryNameExists(string name, bool selrotro = false)
        {
            try
            {
                var sqlBuilder = new SqlBuilder();

                string sqlQuery = new StringBuilder().AppendLines(
                    "SELECT CAST( ",
                    "CASE ",
                    "WHEN EXISTS( SELECT category_name FROM artykul_category ",
                    "/**where**/",
                    ") ",
                    "\tTHEN 1 ",
                    "ELSE 0 ",
                    "END AS Boolean) ").ToString();

                var template = sqlBuilder.AddTemplate(sqlQuery);

                // An exact, case-sensitive match, unlike the ILIKE used in the read queries, so % or
                // _ in name match only themselves.
                sqlBuilder.Where("category_name = :CategoryNameToCheck",
                    new { CategoryNameToCheck = name });

                sqlBuilder.Where(selrotro ? "external_id IS NOT NULL" : "external_id IS NULL");
                sqlBuilder.Where("deleted = :IsDeleted ",
                    new { IsDeleted = false });

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // The CAST to Boolean makes the scalar a bool, so the unboxing cast cannot
                    // fail on an integer.
                    return (bool)activeConnection.ExecuteScalar(template.RawSql, template.Parameters);
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie sprawdzania unikalności nazwy kategorii : name:{name},selrotro:{selrotro}",
                    exc);

                throw exc;
            }
        }
    }
}
