/*
 * Writes categories to mbiz.artykul_category and loads a single one back as the domain model
 * Category. Dapper binds the Category properties Id, Name, ExternalId, CreateDate, UpdateDate and
 * IsDeleted to the named SQL parameters. No id is generated here: inserts store the Id already set
 * on the object, such as a value drawn from CategoryIdGenerator. Each call opens its own
 * connection, and errors, including the argument checks, are logged through SVLog and rethrown.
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
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Extensions;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure
{
    public class CategoryDomainRepository : ICategoryRepository
    {
        public int Add(Category newCategory)
        {
            try
            {
                var sqlQuery = new StringBuilder().AppendLines("INSERT INTO mbiz.artykul_category ",
                    "(category_id, category_name, external_id, create_date, last_modification, deleted) ",
                    "\tVALUES (:Id, ",
                    ":Name, ",
                    ":ExternalId, ",
                    ":CreateDate, ",
                    ":UpdateDate, ",
                    ":IsDeleted );");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // This returns the number of affected rows, 1 for a successful insert, not the
                    // new id.
                    return activeConnection.Execute(sqlQuery.ToString(), newCategory);
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    "Niepowodzenie dodawania nowej kategorii w CategoryDomainRepository",
                    exc);

                throw exc;
            }
        }

        public Category Get(int id)
        {
            try
            {
                // Ids of zero or below are rejected before any query runs. The exception passes
                // through the catch below, so it is logged just like a database error.
                if (id <= 0)
                {
                    throw new InvalidOperationException("Nieprawidłowy Identyfikator Kategorii");
                }

                var sqlQuery = new StringBuilder().AppendLines("SELECT ",
                    "\tac.category_id AS Id, ",
                    "\tac.category_name AS Name, ",
                    "\tac.external_id AS ExternalId, ",
                    "\tac.create_date AS CreateDate, ",
                    "\tac.last_modification AS UpdateDate, ",
                    "\tac.deleted AS IsDeleted ",
                    "FROM artykul_category ac ",
                    "WHERE ac.category_id = :categoryId ",
                    " AND ac.deleted = false ");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // QuerySingle throws unless exactly one non-deleted row matches, so a missing
                    // or soft-deleted category ends in an exception rather than null.
                    return activeConnection.QuerySingle<Category>(sqlQuery.ToString()
                        , new { categoryId = id });
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Niepowodzenie pobrania Kategorii CategoryDomainRepository: id:{id}"
                    , exc);

                throw exc;
            }
        }

        public void Save(Category category)
        {
            try
            {
                if (category.Id <= 0)
                {
                    throw new InvalidOperationException("Nieprawidłowy identyfikator Kategorii");
                }

                // Every column is overwritten from the object, including create_date and deleted,
                // so the object should hold the full current state of the row. Setting IsDeleted
                // to true marks the row deleted, after which Get no longer finds it.
                var sqlQuery = new StringBuilder().AppendLines(
                    "UPDATE mbiz.artykul_category ",
                    "SET ",
                    " category_name = :Name, ",
                    " external_id = :ExternalId, ",
                    " create_date = :CreateDate, ",
                    " last_modification = :UpdateDate, ",
                    " deleted = :IsDeleted ",
                    "WHERE ",
                    " category_id = :Id ");

                using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                {
                    // The affected-row count is discarded, so an Id that matches no row updates
                    // nothing and raises no error.
                    activeConnection.Execute(sqlQuery.ToString(), category);
                }
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , "Niepowodzenie zapisu kategori w CategoryDomainRepository"
                    , exc);

                throw exc;
            }
        }

        public int Add(params Category[] categories)
        {
            try
            {
                // Categories are inserted in chunks of 1000, each on a new connection. For
                // example, 2500 categories give offsets 0, 1000 and 2000 and batches of 1000, 1000
                // and 500. An empty array skips the loop and returns 0.
                int batchSize = 1000;
                int insertedCount = 0;
                int offset = 0;

                while (offset < categories.Count())
                {
                    IEnumerable<Category> batch = categories.Skip(offset).Take(batchSize);

                    var sqlQuery = new StringBuilder().AppendLines("INSERT INTO mbiz.artykul_category ",
                        "(category_id, category_name, external_id, create_date, last_modification, deleted) ",
                        "\tVALUES ",
                        "(:Id, ",
                        ":Name, ",
                        ":ExternalId, ",
                        ":CreateDate, ",
                        ":UpdateDate, ",
                        ":IsDeleted )");

                    using (IDbConnection activeConnection = SVDBManager.OpenConnection())
                    {
                        // Given a sequence, Execute runs the single-row insert once per element
                        // and returns the summed row count. No transaction spans the batches, so
                        // batches finished before a failure stay in the table.
                        insertedCount += activeConnection.Execute(sqlQuery.ToString(), batch);
                    }

                    offset += batchSize;
                }

                return insertedCount;
            }
            catch (Exception exc)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? ""
                    , $"Opis Zdarzenia w CategoryDomainRepository:",
                    exc);

                throw exc;
            }
        }
    }
}
