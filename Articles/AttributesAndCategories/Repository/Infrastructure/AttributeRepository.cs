/*
 * Reads attribute rows from artykul_atrybut with Dapper and maps them to AttributeProjection: all
 * of them, by id, by name pattern, or by category, plus one attribute joined with its category.
 * Each query skips soft-deleted attributes (deleted = false) and sets IsEditable to true only when
 * external_id is null. Every method opens its own connection through SVDBManager, and every
 * failure is logged through SVLog with the method name and arguments, then thrown again so callers
 * still see it.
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
    public class AttributeRepository : IAttributeQueriesRepository
    {
        public IEnumerable<AttributeProjection> ReadAll()
        {
            try
            {
                var sqlQuery = new StringBuilder().AppendLines("SELECT ",
                    "\tattribute_id AS Id, ",
                    "\tattribute_name AS Name, ",
                    "\tCASE WHEN external_id IS NULL THEN true ELSE false END AS IsEditable ",
                    "FROM artykul_atrybut ",
                    " WHERE deleted = false ");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // Query buffers its results by default, so all rows are read into memory
                    // before the using block disposes the connection that produced them.
                    return activeConnection.Query<AttributeProjection>(sqlQuery.ToString());
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , "Niepowodzenie odczytu wszystkich w AttributeRepository ",
                    exc);

                throw exc;
            }
        }

        public IEnumerable<AttributeProjection> ReadById(IEnumerable<int> ids)
        {
            try
            {
                StringBuilder sqlQuery = new StringBuilder().AppendLines("SELECT ",
                "\tattribute_id AS Id, ",
                "\tattribute_name AS Name, ",
                "\tCASE WHEN external_id IS NULL THEN true ELSE false END AS IsEditable ",
                "FROM artykul_atrybut ",
                "WHERE attribute_id IN :attIds ",
                " AND deleted = false ");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // Dapper expands the ids sequence into one parameter per element for the IN
                    // list, so ids {3, 7} check two attribute ids in one query.
                    return activeConnection.Query<AttributeProjection>(sqlQuery.ToString()
                        , new { attIds = ids });
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie odczytu po Ids w AttributeRepository: ids:[{ids.ArrayToString()}]"
                    , exc);

                throw exc;
            }
        }

        public AttributeProjection ReadById(int id)
        {
            try
            {
                // This reuses the list query with a single id. First throws
                // InvalidOperationException when the attribute is missing or soft-deleted, and
                // that exception is logged here with the id before it is rethrown. A database
                // error is logged twice, once by the list overload and once here.
                return ReadById(new int[] { id }).First();
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie odczytu po Id w AttributeRepository, id:{id}"
                    , exc);

                throw exc;
            }
        }

        public IEnumerable<AttributeProjection> ReadByName(string name)
        {
            try
            {
                // ILIKE matches without regard to case, and name is used as the pattern itself. A
                // plain name such as 'color' finds 'Color' as a whole name only, while % and _
                // inside name act as wildcards.
                var sqlQuery = new StringBuilder().AppendLines("SELECT ",
                "\tattribute_id AS Id, ",
                "\tattribute_name AS Name, ",
                "\tCASE WHEN external_id IS NULL THEN true ELSE false END AS IsEditable ",
                "FROM artykul_atrybut ",
                "WHERE attribute_name ILIKE :attName ",
                " AND deleted = false ");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    return activeConnection.Query<AttributeProjection>(sqlQuery.ToString()
                        , new { attName = name });
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie odczytu po nazwie Kategorii w AttributeRepository: name:{name}",
                    exc);

                throw exc;
            }
        }

        public IEnumerable<AttributeProjection> ReadByCategoryId(int categoryId)
        {
            try
            {
                var sqlQuery = new StringBuilder().AppendLines("SELECT ",
                   "\tattribute_id AS Id, ",
                   "\tattribute_name AS Name, ",
                   "\tCASE WHEN external_id IS NULL THEN true ELSE false END AS IsEditable ",
                   "FROM artykul_atrybut ",
                   "WHERE category_id = :catId ",
                   " AND deleted = false ");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    return activeConnection.Query<AttributeProjection>(sqlQuery.ToString()
                        , new { catId = categoryId });
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie Odczytu po id Kategorii AttributeRepository: categoryId:{categoryId}",
                    exc);

                throw exc;
            }
        }

        public AttributeCategoryProjection ReadCategoryAndAttributeById(int attributeId)
        {
            try
            {

                string sqlQuery = new StringBuilder().AppendLines(
                    "SELECT ",
                    "/**select**/",
                    "FROM artykul_atrybut AS a",
                    "JOIN artykul_category AS c ",
                    "\tON c.category_id = a.category_id ",
                    "/**where**/").ToString();

                var builder = new SqlBuilder();
                var template = builder.AddTemplate(sqlQuery);

                var multiSplit = "Id";

                // The category columns must come before the attribute columns. Dapper splits each
                // row at the columns named Id, giving the first three to CategoryProjection and
                // the last three to AttributeProjection. Reordering these Select calls changes
                // which object gets which values.
                builder.Select(@"c.category_id AS Id");
                builder.Select(@"c.category_name AS Name");
                builder.Select(@"CASE WHEN c.external_id IS NULL THEN true ELSE false END AS IsEditable");

                builder.Select(@"a.attribute_id AS Id");
                builder.Select(@"a.attribute_name AS Name");
                builder.Select(@"CASE WHEN a.external_id IS NULL THEN true ELSE false END AS IsEditable");

                builder.Where(@"a.attribute_id = :attId ", new { attId = attributeId });
                // Only the attribute's deleted flag is checked, so the joined category is returned
                // whatever its own flag. An attribute whose category row does not exist yields no
                // row, because the join is an inner join.
                builder.Where(@"a.deleted = false ");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    AttributeCategoryProjection queryResult = new AttributeCategoryProjection();

                    // The map callback fills the one queryResult object. First takes the first
                    // mapped row and throws when there is none, for example when the attribute is
                    // soft-deleted.
                    return activeConnection.Query<CategoryProjection, AttributeProjection, AttributeCategoryProjection>(
                        template.RawSql,
                        (CategoryProjection category, AttributeProjection attribute) =>
                        {
                            queryResult.Category = category;
                            queryResult.Attribute = attribute;
                            return queryResult;
                        },
                        template.Parameters,
                        splitOn: multiSplit).First();
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie odczytu po Ids w AttributeRepository: attributeId:[{attributeId}]"
                    , exc);

                throw exc;
            }
        }
    }
}
