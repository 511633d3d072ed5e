using System;
using System.Data;
using System.Reflection;
using System.Text;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Extensions;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure.Service
{
    public class AttributeUniqueNameValidator : IAttributeUniqueNameCheck
    {

        /// <summary>
        /// A null categoryId checks the name across all categories; a value limits the check to
        /// that category.
        /// </summary>
        public bool AttributeNameExists(string name, int? categoryId, bool selrotro = false)
        {
            try
            {
                var sqlBuilder = new SqlBuilder();

                string sqlQuery = new StringBuilder().AppendLines(
                    "SELECT CAST( ",
                    "\tCASE ",
                    "\tWHEN EXISTS ( SELECT attribute_name FROM artykul_atrybut ",
                    "/**where**/",
                    ") ",
                    "\tTHEN 1 ",
                    "ELSE 0 ",
                    "END AS Boolean) ").ToString();

                // The template is created before the Where calls, yet still gets every condition,
                // because SqlBuilder builds RawSql and Parameters when they are read.
                var template = sqlBuilder.AddTemplate(sqlQuery);

                // Case-sensitive exact match, as in the category check.
                sqlBuilder.Where(@"attribute_name = :AttribNameToCheck",
                    new { AttribNameToCheck = name });

                // Imported and local attributes are checked separately, so one name can exist in
                // each group.
                sqlBuilder.Where(selrotro ? "external_id IS NOT NULL" : "external_id IS NULL");
                sqlBuilder.Where("deleted = :IsDeleted ",
                    new { IsDeleted = false });

                // For categoryId 5 this adds "category_id = :catId" with catId 5; for null nothing
                // is added.
                if(categoryId.HasValue)
                {
                    sqlBuilder.Where("category_id = :catId",
                        new { catId = categoryId.Value });
                }

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // The CAST to Boolean makes the scalar a bool, so this unboxing cast matches
                    // its type.
                    return (bool)activeConnection.ExecuteScalar(template.RawSql, template.Parameters);
                }
            }
            catch (Exception exc)
            {
                // The log entry records all three inputs before the exception propagates.
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie sprawdzania unikalności nazwy Atrybutu : name{name}, categoryId:{categoryId}, selrotro:{selrotro}",
                    exc);

                throw exc;
            }
        }
    }
}
