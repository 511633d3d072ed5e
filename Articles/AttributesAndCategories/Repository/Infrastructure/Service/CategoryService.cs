using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dapper;
using SelroTro.MotoDB;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Repository;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Interface.Service;
using GALBEVIA.Articles.AttributesAndCategories.Domain.Model.ReadModels;
using GALBEVIA.Articles.AttributesAndCategories.Repository.Extensions;

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure.Service
{
    public class CategoryService : ICategoryService, IRepository
    {
        public List<CategoryVM> GetExisting(bool selrotro = false)
        {
            try
            {
                var sql = new StringBuilder()
                .AppendLines(new[] {
                        "SELECT ",
                        "\tcategory_id AS Id, ",
                        "\tcategory_name AS Name ",
                        "FROM artykul_category ",
                        " /**where**/ "
                    });
                var builder = new SqlBuilder();
                var template = builder.AddTemplate(sql.ToString());
                // The flag selects one of two disjoint sets: true keeps rows that have an
                // external_id, false keeps rows without one.
                builder.Where(selrotro ? "external_id IS NOT NULL" : "external_id IS NULL");
                builder.Where("deleted = false");

                using (var poloczenie = SVDBManager.OpenConnection())
                {
                    // Where clauses added after AddTemplate still appear, since the template's
                    // RawSql is resolved when it is read.
                    return poloczenie.Query<CategoryVM>(template.RawSql, template.Parameters)?.ToList();
                }
            }
            catch (Exception e)
            {
                // Logs the method name and exception, then rethrows with the original stack trace.
                new SVLog().ZapiszBlad(System.Reflection.MethodBase.GetCurrentMethod().Name, "Opis Zdarzenia w CategoryService", e);
                throw;
            }
        }

        public CategoryAttributeVM GetExistingWithAttrributes(bool selrotro = false)
        {
            try
            {
                // Categories come from a separate query on their own connection, filtered by the
                // same flag.
                var kategorie =GetExisting(selrotro);
                var sql = new StringBuilder()
                    .AppendLines(new[] {
                        "SELECT ",
                        "\ta.attribute_id AS Id, ",
                        "\ta.attribute_name AS Name, ",
                        "  a.category_id  AS CategoryId ",
                        "FROM artykul_atrybut a ",
                        " /**where**/"
                    });
                var builder = new SqlBuilder();
                var template = builder.AddTemplate(sql.ToString());
                builder.Where("a.category_id IS NOT NULL");
                builder.Where(selrotro ? "a.external_id IS NOT NULL" : "a.external_id IS NULL");
                builder.Where("a.deleted = false");
                using (var poloczenie = SVDBManager.OpenConnection())
                {
                    var result = new CategoryAttributeVM();
                    // All matching attributes are loaded once; Dapper's default buffering lets the
                    // loop below scan them repeatedly.
                    var atrybuty = poloczenie.Query<AttributeVM>(template.RawSql, template.Parameters);
                    foreach (var category in kategorie)
                    {
                        // Each category gets its own list, empty if no attribute matches;
                        // attributes whose CategoryId matches no fetched category are left out.
                        result.Add(category, atrybuty.Where(a=>a.CategoryId==category.Id).ToList());
                    }
                    return result;
                }
            }
            catch (Exception e)
            {
                new SVLog().ZapiszBlad(System.Reflection.MethodBase.GetCurrentMethod().Name, "Opis Zdarzenia w CategoryService", e);
                throw;
            }
        }
    }
}
