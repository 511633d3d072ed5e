/*
 * Reads and writes rows of artykul_atrybut through Dapper, opening a fresh connection from
 * SVDBManager in each method and closing it through using. Write parameters are taken by name from
 * Attribute properties, so :Id, :Name, :CreateDate, :UpdateDate, :CategoryId and :ExternalId must
 * match property names. Reads alias the columns back to those same names. Every failure, a
 * validation exception included, is logged through SVLog with the method name and then rethrown to
 * the caller.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Extensions;
using Attribute = GALBEVIA.Articles.AttributesAndCategories.Domain.Model.Attribute;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure
{
    /// <summary>
    /// Writes and reads rows of artykul_atrybut; the id is supplied by the caller, as
    /// AttributeIdGenerator provides.
    /// </summary>
    public class AttributeDomainRepository : IAttributeRepository
    {
        /// <summary>
        /// Returns the affected row count, not the new id.
        /// </summary>
        public int Add(Attribute newAttrib)
        {
            try
            {
                // create_date and last_modification come from the object's CreateDate and
                // UpdateDate; nothing here fills them in, so they are stored as the caller set
                // them.
                StringBuilder sql = new StringBuilder()
                    .AppendLines("INSERT INTO mbiz.artykul_atrybut ",
                    "\t(attribute_id, attribute_name, create_date, last_modification, category_id, external_id) ",
                    "VALUES ",
                    "\t( ",
                    ":Id, ",
                    ":Name, ",
                    ":CreateDate, ",
                    ":UpdateDate, ",
                    ":CategoryId, ",
                    ":ExternalId ",
                    "\t);");

                using (IDbConnection connection = SVDBManager.OpenConnection())
                {
                    // Given one object, Execute runs the insert once, so a successful call returns
                    // 1.
                    return connection.Execute(sql.ToString(), newAttrib);
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    $"Niepowodzenie dodawania w AttributeDomainRepository", ex);
                // Rethrowing with "throw ex" restarts the stack trace here; the original trace
                // survives only in the logged exception.
                throw ex;
            }
        }

        /// <summary>
        /// Inserts in batches of 1000, each batch on its own connection; rows from earlier batches
        /// stay when a later batch fails.
        /// </summary>
        public int Add(params Attribute[] attributes)
        {
            try
            {
                const int batchSize = 1000;
                // Sums the counts from every batch; it is also the method's return value.
                int affectedRows = 0;

                // With 1001 attributes the loop runs for i = 0 and 1000, and the second batch
                // holds one attribute; an empty array skips the loop and returns 0.
                for (int i = 0; i < attributes.Count(); i += batchSize)
                {
                    // Take(batchSize) stops the final batch at the array's end, so a short tail
                    // needs no special case.
                    var batchesAttributes = attributes.Skip(i).Take(batchSize);

                    StringBuilder sql = new StringBuilder()
                        .AppendLines("INSERT INTO mbiz.artykul_atrybut ",
                            "\t(attribute_id, attribute_name, create_date, last_modification, category_id, external_id) ",
                            "VALUES ",
                            "\t( ",
                            ":Id, ",
                            ":Name, ",
                            ":CreateDate, ",
                            ":UpdateDate, ",
                            ":CategoryId, ",
                            ":ExternalId ",
                            "\t) ");

                    using (IDbConnection connection = SVDBManager.OpenConnection())
                    {
                        // A sequence argument makes Dapper run the single-row insert once per
                        // element and add up the counts, so a batch is separate inserts sharing
                        // one connection, not one multi-row statement.
                        affectedRows += connection.Execute(sql.ToString(), batchesAttributes);
                    }
                }

                return affectedRows;
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    "Niepowodzenie dodawania w AttributeDomainRepository", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Soft-deleted attributes are excluded; QuerySingle throws when no row matches, so a
        /// missing or deleted id ends in an exception.
        /// </summary>
        public Attribute Get(int id)
        {
            try
            {
                // The id is checked before any connection opens; the exception is logged and
                // rethrown like a database error.
                if (id <= 0)
                    throw new InvalidOperationException("Nieprawidłowy identyfikator Atrybutu");

                StringBuilder sql = new StringBuilder()
                    .AppendLines("SELECT ",
                    "\tattribute_id AS Id, ",
                    "\tattribute_name AS Name, ",
                    "\texternal_id AS ExternalId, ",
                    "\tcategory_id AS CategoryId, ",
                    "\tcreate_date AS CreateDate, ",
                    "\tlast_modification AS UpdateDate ",
                    "FROM artykul_atrybut ",
                    "WHERE attribute_id = :attId ",
                    " AND deleted = false ");

                using (IDbConnection connection = SVDBManager.OpenConnection())
                {
                    // The aliases map columns onto Attribute property names; QuerySingle also
                    // throws when more than one row matches.
                    return connection.QuerySingle<Attribute>(sql.ToString(), new {attId = id});
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    $"Niepowodzenie pobierania w AttributeDomainRepository, id:{id}", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates every column except create_date, and IsDeleted sets the soft-delete flag; an id
        /// with no row updates nothing and no error is raised.
        /// </summary>
        public void Save(Attribute attrib)
        {
            try
            {
                // The same range check as Get, so ids of zero or less never reach the update.
                if (attrib.Id <= 0)
                    throw new InvalidOperationException("Nieprawidłowy identyfikator Atrybutu");

                // No WHERE condition on deleted, so a soft-deleted attribute can still be changed
                // here, and setting IsDeleted to false restores it.
                StringBuilder sql = new StringBuilder()
                    .AppendLines(
                        "UPDATE artykul_atrybut ",
                        "SET ",
                        "\tattribute_name = :Name, ",
                        "\texternal_id = :ExternalId, ",
                        "\tcategory_id = :CategoryId, ",
                        "\tlast_modification = :UpdateDate, ",
                        "\tdeleted = :IsDeleted ",
                        "WHERE ",
                        "\tattribute_id = :Id ");

                using (IDbConnection connection = SVDBManager.OpenConnection())
                {
                    // The affected row count is discarded, so the caller cannot tell whether any
                    // row changed.
                    connection.Execute(sql.ToString(), attrib);
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    "Niepowodzenie zapisu w AttributeDomainRepository ", ex);
                throw ex;
            }
        }
    }
}
