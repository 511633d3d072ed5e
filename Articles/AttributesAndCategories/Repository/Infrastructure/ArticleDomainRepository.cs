/*
 * Stores the link between an article and a single attribute in the artykul_atrybut_map table,
 * using Dapper against PostgreSQL. Get reads one article's link, and Save writes one link or many.
 * A map whose AttributeId is null is taken as a request to remove the article's link, so both Save
 * overloads send such maps to the private Delete before, or instead of, the upsert. Every method
 * opens its own connection from SVDBManager, and on failure it logs through SVLog and rethrows.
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

namespace GALBEVIA.Articles.AttributesAndCategories.Repository.Infrastructure
{
    public class ArticleDomainRepository : IArticleMapRepository
    {
        /// <summary>
        /// Removes the map rows for all the given article ids in one statement. The ids are checked
        /// first, so a single zero or negative id stops the whole delete; that exception is logged
        /// and rethrown the same way as a database error.
        /// </summary>
        private void Delete(params int[] articleIds)
        {
            try
            {
                if (articleIds.Any(id => id <= 0))
                    throw new InvalidOperationException("Nieprawidłowy identyfikator artykułu");

                StringBuilder sql = new StringBuilder()
                    .AppendLines("DELETE FROM artykul_atrybut_map ","/**where**/");

                SqlBuilder builder = new SqlBuilder();
                SqlBuilder.Template template = builder.AddTemplate(sql.ToString());
                builder.Where("art_id IN :artIds", new {artIds = articleIds});

                using (IDbConnection connection = SVDBManager.OpenConnection())
                {
                    connection.Execute(template.RawSql, template.Parameters);
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name??"",
                        "Niepowodzenie usuwania danych w ArticleDomainRepository", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the article's link, or null when the article has none, because
        /// QuerySingleOrDefault yields the default for zero rows. It throws if the query finds more
        /// than one row.
        /// </summary>
        public ArticleToAttributeMap Get(int articleId)
        {
            try
            {
                if (articleId <= 0)
                    throw new InvalidOperationException("Nieprawidłowy identyfikator Artykułu");

                StringBuilder sql = new StringBuilder()
                    .AppendLines("SELECT ",
                        " map.art_id AS ArticleId, ",
                        " map.attribute_id AS AttributeId ",
                        "FROM artykul_atrybut_map AS map ",
                        "WHERE map.art_id = :artId ");

                using (IDbConnection connection = SVDBManager.OpenConnection())
                {
                    return connection.QuerySingleOrDefault<ArticleToAttributeMap>(sql.ToString(), new {artId = articleId});
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name??"",
                    $"Niepowodzenie pobierania danych w ArticleDomainRepository: articleId:{articleId}", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Upserts one link. A null AttributeId deletes the article's row and returns without
        /// inserting. Otherwise ON CONFLICT on the table's primary key turns a repeated save for
        /// the same key into an update of attribute_id.
        /// </summary>
        public void Save(ArticleToAttributeMap articleMap)
        {
            if (!articleMap.AttributeId.HasValue)
            {
                Delete(articleMap.ArticleId);
                return;
            }

            try
            {
                StringBuilder sql = new StringBuilder()
                    .AppendLines("INSERT INTO mbiz.artykul_atrybut_map ",
                        "\t(attribute_id, art_id) ",
                        "VALUES ",
                        "\t( :AttributeId ,:ArticleId ) ",
                        "\tON CONFLICT ON CONSTRAINT artykul_atrybut_map_pk ",
                        "\tDO UPDATE SET ",
                        "\tattribute_id = :AttributeId "
                    );

                using (IDbConnection connection = SVDBManager.OpenConnection())
                {
                    connection.Execute(sql.ToString(),
                        new {articleMap.AttributeId, articleMap.ArticleId});
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name??"",
                        $"Niepowodzenie aktualizacji danych w ArticleDomainRepository: artId{articleMap.ArticleId}, attributeId:{articleMap.AttributeId} ",
                        ex);

                throw ex;
            }
        }

        /// <summary>
        /// Maps without an attribute are deleted first, in one call, and the rest are upserted.
        /// Delete runs only when at least one map lacks an attribute, so from here it never
        /// receives an empty id list.
        /// </summary>
        public void Save(params ArticleToAttributeMap[] articleMaps)
        {
            if (articleMaps.Any(am => !am.AttributeId.HasValue))
            {
                var articleIdsToDelete = articleMaps
                    .Where(am => !am.AttributeId.HasValue)
                    .Select(am => am.ArticleId);

                Delete(articleIdsToDelete.ToArray());
            }

            var articleMapsToSave = articleMaps.Where(am => am.AttributeId.HasValue);

            try
            {
                const int batchSize = 1000;
                int affectedRows = 0;

                // Walks the kept maps in slices of 1000, with a new connection per slice. For
                // example, 2500 maps give slices starting at 0, 1000 and 2000, holding 1000, 1000
                // and 500 maps.
                for (int i = 0; i < articleMapsToSave.Count(); i += batchSize)
                {
                    var batchesArticleMaps = articleMapsToSave.Skip(i).Take(batchSize);

                    StringBuilder sql = new StringBuilder()
                        .AppendLines("INSERT INTO mbiz.artykul_atrybut_map ",
                            "\t(attribute_id, art_id) ",
                            "VALUES ",
                            "\t( :AttributeId ,",
                            "\t  :ArticleId ) ",
                            "\tON CONFLICT ON CONSTRAINT artykul_atrybut_map_pk ",
                            "\tDO UPDATE SET ",
                            "\tattribute_id = :AttributeId "
                        );

                    using (IDbConnection connection = SVDBManager.OpenConnection())
                    {
                        // Because a sequence is passed, Dapper runs the statement once per map,
                        // binds AttributeId and ArticleId from each one, and returns the summed
                        // row count.
                        affectedRows += connection.Execute(sql.ToString(), batchesArticleMaps);
                    }
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name??"",
                        "Niepowodzenie aktualizacji danych w ArticleDomainRepository:", ex);
                throw ex;
            }
        }
    }
}
