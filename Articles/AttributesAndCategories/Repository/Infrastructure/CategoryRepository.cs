/*
 * Reads category rows from artykul_category with Dapper as CategoryProjection (all of them, by id,
 * or by name pattern) and lists the attribute ids of one category from artykul_atrybut. The
 * category reads skip soft-deleted rows and set IsEditable to true only when external_id is null.
 * Each method opens its own connection through SVDBManager and logs any failure through SVLog
 * before throwing it again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Projections;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Extensions;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure
{
    public class CategoryRepository : ICategoryQueriesRepository
    {
        public IEnumerable<CategoryProjection> ReadAll()
        {
            try
            {
                var sqlQuery = new StringBuilder().AppendLines("SELECT ",
                    "\tcategory_id AS Id, ",
                    "\tcategory_name AS Name, ",
                    "\tCASE WHEN external_id IS NULL THEN true ELSE false END AS IsEditable ",
                    "FROM artykul_category ",
                    "WHERE deleted = false ");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // The default buffered Query loads all rows before the connection is disposed
                    // at the end of the using block.
                    return activeConnection.Query<CategoryProjection>(sqlQuery.ToString());
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , "Niepowodzenie odczytu wszystkich Kategorii w CategoryRepository",
                    exc);

                throw exc;
            }
        }

        public IEnumerable<CategoryProjection> ReadById(IEnumerable<int> ids)
        {
            try
            {
                StringBuilder sqlQuery = new StringBuilder().AppendLines("SELECT ",
                    "\tcategory_id AS Id, ",
                    "\tcategory_name AS Name, ",
                    "\tCASE WHEN external_id IS NULL THEN true ELSE false END AS IsEditable ",
                    "FROM artykul_category ",
                    "WHERE category_id IN :catIds ",
                    " AND deleted = false ");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // Dapper expands the ids sequence into one parameter per element for the IN
                    // list, so {2, 5} checks two ids in one query.
                    return activeConnection.Query<CategoryProjection>(sqlQuery.ToString()
                        , new { catIds = ids });
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie odczytu po identyfikatorach kategorii CategoryRepository: ids:[{ids.ArrayToString()}]"
                    , exc);

                throw exc;
            }
        }

        public CategoryProjection ReadById(int id)
        {
            try
            {
                // First throws when the category is missing or soft-deleted, and the exception is
                // logged here with the id. A database error is logged both here and in the list
                // overload.
                return ReadById(new int[] { id }).First();
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie odczytu kategori po id w CategoryRepository: id:{id}",
                    exc);

                throw exc;
            }
        }

        public IEnumerable<CategoryProjection> ReadByName(string name)
        {
            try
            {
                // ILIKE matches without regard to case, and name serves as the pattern. A plain
                // name matches only whole names, while % and _ inside it act as wildcards.
                var sqlQuery = new StringBuilder().AppendLines("SELECT ",
                   "\tcategory_id AS Id, ",
                   "\tcategory_name AS Name, ",
                   "\tCASE WHEN external_id IS NULL THEN true ELSE false END AS IsEditable ",
                   "FROM artykul_category ",
                   "WHERE category_name ILIKE :catName ",
                   " AND deleted = false ");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    return activeConnection.Query<CategoryProjection>(sqlQuery.ToString()
                        , new { catName = name });
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie odczytu po nazwie kategorii w CategoryRepository: name:{name}",
                    exc);

                throw exc;
            }
        }

        /// <summary>
        /// deleted picks which attributes count. False, the default, returns only live attributes;
        /// true returns only soft-deleted ones; null drops the filter and returns every attribute
        /// id of the category.
        /// </summary>
        public IEnumerable<int> ReadAttibutesIds(int categoryId, bool? deleted = false)
        {
            try
            {

                var sqlBuilder = new SqlBuilder();

                string sqlQuery = new StringBuilder().AppendLines(
                    "SELECT ",
                    "/**select**/",
                    "FROM artykul_atrybut aa",
                    "/**where**/").ToString();
                var template = sqlBuilder.AddTemplate(sqlQuery);

                sqlBuilder.Select("aa.attribute_id");
                sqlBuilder.Where("aa.category_id = :CatId", new { CatId = categoryId });

                if (deleted.HasValue)
                {
                    sqlBuilder.Where("aa.deleted = :IsDeleted", new { IsDeleted = deleted });
                }

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // No ORDER BY is added, so the ids come back in whatever order the database
                    // returns them.
                    return activeConnection.Query<int>(template.RawSql, template.Parameters);
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie odczytu atrybutów po Id kategorii w CategoryRepository: categoryId:{categoryId}",
                    exc);

                throw exc;
            }
        }
    }
}
