/*
 * Read-only queries over articles (table artykul) and their attribute links, built as Dapper
 * SqlBuilder templates against PostgreSQL. Each public method either adds its own clauses to a
 * template or, for ReadById and FilterByString, passes a callback to ReadWithAttribute.
 * ReadWithAttribute left-joins the map, so unlinked articles come back with a null AttributeId.
 * The extended ReadFiltered chains small Add…Filter helpers, each taking and returning the same
 * builder. Category filters are turned into attribute ids through CategoryRepository before the
 * query runs. Failures are logged through SVLog and rethrown; an argument check thrown before a
 * try block is not logged.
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
    public class ArticleRepository : IArticleQueriesRepository
    {
        /// <summary>
        /// Returns only articles that have a link, because the map is inner-joined. Every filter is
        /// added with OrWhere, which SqlBuilder joins with OR, so a row is kept when it matches any
        /// one of the given filters. With no filters there is no WHERE clause and all linked
        /// articles are returned. For example, name "bolt" and prefixIndex "AB" keep rows whose
        /// nazwa contains bolt or whose prefiks_indeks contains AB, ignoring case through ILIKE.
        /// </summary>
        public IEnumerable<ArticleProjection> ReadFiltered(string name, int? categoryId, int[] attributeId, string prefixIndex)
        {
            try
            {
                StringBuilder sql = new StringBuilder()
                    .AppendLines("SELECT ", "\tmap.art_id AS ArticleId, ",
                        "\tmap.attribute_id AS AttributeId, ", "\tart.nazwa AS ArticleName, ",
                        "\tart.prefiks_indeks AS PrefixIndex ", "FROM artykul_atrybut_map AS map ",
                        "JOIN artykul AS art ", "ON map.art_id = art.art_id ", "/**where**/",
                        "/**orderby**/"
                    );

                SqlBuilder builder = new SqlBuilder();
                SqlBuilder.Template template = builder.AddTemplate(sql.ToString());

                if (!string.IsNullOrEmpty(name))
                {
                    builder.OrWhere("art.nazwa ILIKE :ArtName", new {ArtName = "%" + name + "%"});
                }

                if (categoryId != null)
                {
                    if (categoryId <= 0)
                    {
                        throw new ArgumentOutOfRangeException("Nieprawidłowy Id Kategorii");
                    }

                    // The category is matched through the attribute ids that CategoryRepository
                    // returns for it, not through a category column.
                    ICategoryQueriesRepository rep = new CategoryRepository();

                    var attributesIds = rep.ReadAttibutesIds(categoryId.Value, false).ToList();
                    if (attributesIds.Count() > 0)
                    {
                        builder.OrWhere("map.attribute_id IN :CategoryAttributesIds",
                            new {CategoryAttributesIds = attributesIds});
                    }
                    else
                    {
                        // A category with no attributes still adds a clause to the OR group,
                        // comparing attribute_id with -1. If it is the only filter, only rows
                        // whose attribute_id is -1 could be returned.
                        builder.OrWhere("map.attribute_id = :NotExistingIdAttribute", new {NotExistingIdAttribute = -1});
                    }
                }

                if (attributeId != null)
                {
                    if (attributeId.Any(a => a <= 0))
                    {
                        throw new ArgumentOutOfRangeException(
                            $"ID Atrybutu spoza dozwolonego zkresu : {attributeId}");
                    }

                    // An empty array passes the range check and adds no clause.
                    if (attributeId.Length > 0)
                    {
                        builder.OrWhere("map.attribute_id IN :AttId", new {AttId = attributeId});
                    }
                }

                if (!string.IsNullOrEmpty(prefixIndex))
                {
                    builder.OrWhere("art.prefiks_indeks ILIKE :PrefIndx", new {PrefIndx = "%" + prefixIndex + "%"});
                }

                builder.OrderBy("art.nazwa");

                using (IDbConnection connection = SVDBManager.OpenConnection())
                {
                    // Dapper's Query buffers its results by default, so the rows are already read
                    // when the connection is disposed at the end of the using block.
                    return connection.Query<ArticleProjection>(template.RawSql, template.Parameters);
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    $"Niepowodzenie odczytu filtrowania danych w ArticleRepository: name:{name},categoryId:{categoryId},attributeId:[{attributeId.ArrayToString()}] prefixIndex:{prefixIndex}",
                    ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns active articles ('T') whose prefiks equals the given prefix exactly and that
        /// have no row in the map, sorted by name. A null or empty prefix throws before the try
        /// block, so that error is not logged.
        /// </summary>
        public IEnumerable<ArticleProjection> ReadNotLinked(string prefix)
        {
            if (string.IsNullOrEmpty(prefix))
            {
                throw new InvalidOperationException("Podanie prefiksu jest wymagane!");
            }

            try
            {
                StringBuilder sql = new StringBuilder()
                    .AppendLines("SELECT ", "\tart.art_id AS ArticleId, ",
                        "\tart.nazwa AS ArticleName, ", "\tart.prefiks_indeks AS PrefixIndex ",
                        "FROM artykul AS art", "/**where**/", "/**orderby**/"
                    );

                SqlBuilder builder = new SqlBuilder();
                SqlBuilder.Template template = builder.AddTemplate(sql.ToString());

                builder.Where("art.aktywny = :IsActive", new {IsActive = "T"});
                builder.Where("art.prefiks = :Prefiks", new {Prefiks = prefix});
                // NOT EXISTS is correlated on art.art_id, so an article with any map row, whatever
                // its attribute, is left out.
                builder.Where("NOT EXISTS " +
                              "(SELECT aam.art_id " +
                              "FROM artykul_atrybut_map aam " +
                              "WHERE aam.art_id = art.art_id)");
                builder.OrderBy("art.nazwa");

                using (IDbConnection connection = SVDBManager.OpenConnection())
                {
                    return connection.Query<ArticleProjection>(template.RawSql, template.Parameters);
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    $"Niepowodzenie odczytu artykułów niepowiązanych w ArticleRepository: prefi:{prefix}", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Articles by id with their attribute, if any; unknown ids give no rows.
        /// </summary>
        public IEnumerable<ArticleProjection> ReadById(IEnumerable<int> ids)
        {
            try
            {
                return ReadWithAttribute(builder => builder.Where("art.art_id IN :ArtIds", new {ArtIds = ids}));
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    $"Niepowodzenie odczytu po Ids w ArticleRepository: ids:[{ids.ArrayToString()}]", ex);
                throw ex;
            }
        }

        public ArticleProjection ReadById(int id)
        {
            try
            {
                // First throws InvalidOperationException when the id matches no article; the
                // exception is logged here and rethrown.
                return ReadById(new int[] {id}).First();
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    $"Niepowodzenie odczytu po Id w ArticleRepository, id:{id}", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Articles whose name or prefix and index hold the given text, case-insensitively.
        /// </summary>
        public IEnumerable<ArticleProjection> FilterByString(string filterString)
        {
            try
            {
                // The second OrWhere has no parameter object and reuses :Filter, which the first
                // one binds; both clauses go into one OR group. A null filterString gives the
                // pattern "%%", which matches every non-null value.
                return ReadWithAttribute(builder => builder
                    .OrWhere("art.nazwa ILIKE :Filter", new {Filter = "%" + filterString + "%"})
                    .OrWhere("art.prefiks_indeks ILIKE :Filter"));
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    $"Niepowodzenie filtrowania danych w ArticleRepository: filterString:{filterString}", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Every article, linked or not, that the filter keeps, sorted by name.
        /// </summary>
        private IEnumerable<ArticleProjection> ReadWithAttribute(Action<SqlBuilder> filter)
        {
            StringBuilder sql = new StringBuilder()
                .AppendLines("SELECT ", "\tart.art_id AS ArticleId, ",
                    "\tmap.attribute_id AS AttributeId, ", "\tart.nazwa AS ArticleName, ",
                    "\tart.prefiks_indeks AS PrefixIndex ", "FROM artykul AS art ",
                    "LEFT JOIN artykul_atrybut_map AS map ", "\tON map.art_id = art.art_id ",
                    "/**where**/", "/**orderby**/");

            SqlBuilder builder = new SqlBuilder();
            SqlBuilder.Template template = builder.AddTemplate(sql.ToString());
            filter(builder);
            builder.OrderBy("art.nazwa");

            using (IDbConnection connection = SVDBManager.OpenConnection())
            {
                return connection.Query<ArticleProjection>(template.RawSql, template.Parameters);
            }
        }

        /// <summary>
        /// Joins article to map, map to attribute and attribute to category with LEFT JOINs, so
        /// CategoryName and AttributeName are null for unlinked articles. The helpers below use
        /// Where, which is joined with AND, except the category filter, which uses OrWhere. Because
        /// that is the only OR clause, it is still ANDed with the rest. Only active articles come
        /// back, because AddActiveFilter runs with its default of true.
        /// </summary>
        public IEnumerable<ArticleProjectionExtended> ReadFiltered(string prefix, string index,
            string articleName, int[] categoriesIds, int[] attributesIds, bool? assigned)
        {
            try
            {
                StringBuilder sql = new StringBuilder()
                    .AppendLines("SELECT ",
                        "\tart.art_id AS ArticleId, ",
                        "\tmap.attribute_id AS AttributeId, ",
                        "\tart.nazwa AS ArticleName, ",
                        "\tart.prefiks_indeks AS PrefixIndex, ",
                        "\tcat.category_name AS CategoryName, ",
                        "\tatt.attribute_name AS AttributeName ",
                        "FROM artykul AS art ",
                        "LEFT JOIN artykul_atrybut_map AS map ",
                        "\tON map.art_id = art.art_id ",
                        "LEFT JOIN artykul_atrybut AS att ",
                        "\tON map.attribute_id = att.attribute_id ",
                        "LEFT JOIN artykul_category AS cat ",
                        "\tON cat.category_id = att.category_id",
                        "/**where**/",
                        "/**orderby**/"
                    );

                SqlBuilder builder = new SqlBuilder();
                SqlBuilder.Template template = builder.AddTemplate(sql.ToString());

                builder = AddActiveFilter(builder);
                builder = AddArticleNameFilter(builder, articleName);
                builder = AddPrefixFilter(builder, prefix);
                builder = AddIndexFilter(builder, index);
                builder = AddCategoryFilter(builder, categoriesIds);
                builder = AddAssignedFilter(builder, assigned);

                // Attribute ids narrow the category filter: the two are joined with AND.
                builder = AddAttributeFilter(builder, attributesIds);

                builder.OrderBy("art.nazwa");

                using (IDbConnection connection = SVDBManager.OpenConnection())
                {
                    return connection.Query<ArticleProjectionExtended>(template.RawSql, template.Parameters);
                }
            }
            catch (Exception ex)
            {
                new SVLog().ZapiszBlad(MethodBase.GetCurrentMethod().Name ?? "",
                    "Wystąpił problem z odfiltrowaniem wszystkich atrykułów w ArticleRepository", ex);
                throw ex;
            }
        }

        /// <summary>
        /// true keeps articles with at least one map row, false keeps those with none, and null
        /// adds nothing. With false, any category or attribute filter also given removes every row:
        /// unlinked rows have a null attribute_id, and NULL IN (...) is never true.
        /// </summary>
        private SqlBuilder AddAssignedFilter(SqlBuilder builder, bool? assigned)
        {
            if (assigned == null)
            {
                return builder;
            }

            builder.Where((assigned.Value ? "EXISTS" : "NOT EXISTS") + " (" +
                          "SELECT aam.art_id " +
                          "FROM artykul_atrybut_map aam " +
                          "WHERE aam.art_id = art.art_id)");

            return builder;
        }

        /// <summary>
        /// Defaults to true, which gives aktywny = 'T'; false selects 'N', and null skips the
        /// condition. ReadFiltered calls it only with the default.
        /// </summary>
        private SqlBuilder AddActiveFilter(SqlBuilder builder, bool? onlyActive = true)
        {
            if (onlyActive == null)
            {
                return builder;
            }

            builder.Where("art.aktywny = :IsActive", new {IsActive = onlyActive.Value ? "T" : "N"});

            return builder;
        }

        private SqlBuilder AddArticleNameFilter(SqlBuilder builder, string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                builder.Where("art.nazwa ILIKE :ArtName", new {ArtName = "%" + name + "%"});
            }

            return builder;
        }

        /// <summary>
        /// Unlike the name and index filters, the prefix must match exactly, including case.
        /// </summary>
        private SqlBuilder AddPrefixFilter(SqlBuilder builder, string prefix)
        {
            if (!string.IsNullOrEmpty(prefix))
            {
                builder.Where("art.prefiks = :Prefix", new {Prefix = prefix});
            }

            return builder;
        }

        /// <summary>
        /// Any part of the index matches; the condition is joined with AND, as the other filters.
        /// </summary>
        private SqlBuilder AddIndexFilter(SqlBuilder builder, string index)
        {
            if (!string.IsNullOrEmpty(index))
            {
                builder.Where("art.indeks ILIKE :Indeks", new {Indeks = "%" + index + "%"});
            }

            return builder;
        }

        /// <summary>
        /// Collects the attribute ids of every given category, keeping duplicates, and filters the
        /// map on them. A null array adds nothing, and a non-positive id throws. For example,
        /// categories 3 and 7, with attributes 10 and 11 and with none, give IN (10, 11).
        /// </summary>
        private SqlBuilder AddCategoryFilter(SqlBuilder builder, int[] categoriesIds)
        {
            if (categoriesIds == null)
            {
                return builder;
            }

            if (categoriesIds.Any(cid => cid <= 0))
            {
                throw new ArgumentOutOfRangeException(
                    "ID Kategorii spoza dozwolonego zakresu!");
            }

            ICategoryQueriesRepository rep = new CategoryRepository();

            List<int> attributesIds = new List<int>();
            foreach (int categoryId in categoriesIds)
            {
                var ids = rep.ReadAttibutesIds(categoryId, false).ToList();
                attributesIds.AddRange(ids);
            }

            if (attributesIds != null && attributesIds.Count() > 0)
            {
                builder.OrWhere("map.attribute_id IN :CategoryAttributesIds",
                    new {CategoryAttributesIds = attributesIds});
            }

            if (attributesIds != null && attributesIds.Count() == 0)
            {
                // Reached when no category has attributes, which includes an empty categoriesIds
                // array. The subquery returns no rows, so the condition is false for every
                // article; as the only OR clause, it makes the query return nothing.
                builder.OrWhere("map.attribute_id IN (SELECT 1 WHERE 1!=1)");
            }

            return builder;
        }

        /// <summary>
        /// Narrows the result to exact attribute ids with AND. A null or empty array adds nothing,
        /// and a non-positive id throws.
        /// </summary>
        private SqlBuilder AddAttributeFilter(SqlBuilder builder, int[] attributesIds)
        {
            if (attributesIds != null)
            {
                if (attributesIds.Any(a => a <= 0))
                {
                    throw new ArgumentOutOfRangeException(
                        "ID Atrybutu spoza dozwolonego zkresu!");
                }

                if (attributesIds.Length > 0)
                {
                    builder.Where("map.attribute_id IN :AttId", new {AttId = attributesIds});
                }
            }

            return builder;
        }
    }
}
