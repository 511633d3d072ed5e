using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Dapper;
using Newtonsoft.Json;

using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Search;
using GALBEVIA.Integrations.BaseLinker.Common.Sort;

using SelroTro.MotoDB;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;

namespace GALBEVIA.Integrations.BaseLinker.DB
{
	/// <summary>
	/// Lets a fixed array of SQL fragments be appended in one call; used by the paged object query
	/// and GetSimpleArticles.
	/// </summary>
	public static class StringBuilderExtension
	{

		/// <summary>
		/// Appends each element followed by a line terminator, in array order, and returns the same
		/// builder so calls can chain; a null or empty array leaves the builder unchanged. Example:
		/// {"SELECT ", "FROM t"} yields two lines.
		/// </summary>
		public static StringBuilder AppendLines(this StringBuilder sb, string[] values)
		{

			if(values == null || values.Length == 0)
			{
				return sb;
			}

			for (int i = 0; i < values.Count(); i++)
			{
				sb.AppendLine(values[i]);
			}

			return sb;
		}

	}

	public class ArticleBaseLinkerDBCommands
	{

		private bool _debug = false;

		/// <summary>
		/// Returns every link row that has a matching artykul row, with its name and prefix index.
		/// Link rows whose art_id has no article are dropped by the inner join, and unlike the
		/// paged search no rodzaj or aktywny filter applies.
		/// </summary>
		public List<ArticleBaseLinker> GetArticle_BaseLinkerCommand()
		{

			string sql = @"SELECT 
                                ab.art_id AS ArtId ,
                                ab.product_id AS ProductId,
                                ab.category_id AS CategoryId,
                                a.nazwa AS Name,
                                a.prefiks_indeks AS PrefixIndex
                              FROM artykul_baselinker ab
                              JOIN artykul a ON a.art_id = ab.art_id";

			try
			{
				using(var conn = SVDBManager.OpenConnection())
				{
					return conn.Query<ArticleBaseLinker>(sql).ToList();
				}

			}
			catch(Exception ex)
			{
				
				throw ex;
			}
		}

        /// <summary>
        /// Dispatches on cacheType: DataTable goes to the DataTable variant, and Object or any
        /// other value goes to the object variant. Both return the same list type and filter alike,
        /// differing in how the default filter and the page size enter the SQL.
        /// </summary>
        public List<ArticleBaseLinker> GetArticle_BaseLinkerPageCommand(ArticleBaseLinkerSearchCriteria criteria, int pageIndex, int pageSize, List<SortDescriptor> sortings, CacheType cacheType) {
            
            switch (cacheType) {
                case CacheType.DataTable:
                    return GetArticle_BaseLinkerPageCommandDataTable(criteria, pageIndex, pageSize, sortings);                
                case CacheType.Object:
                default:
                    return GetArticle_BaseLinkerPageCommandObject(criteria, pageIndex, pageSize, sortings);
            }
        }

        /// <summary>
        /// Builds one page of filtered, sorted link rows, with pageIndex zero-based by this
        /// arithmetic. OFFSET skips pageIndex * pageSize rows and the outer select numbers rows
        /// from there: pageIndex 2 and pageSize 50 give OFFSET 100 FETCH NEXT 50 and RowIndex
        /// values 101 to 150.
        /// </summary>
        internal List<ArticleBaseLinker> GetArticle_BaseLinkerPageCommandObject(ArticleBaseLinkerSearchCriteria criteria, int pageIndex, int pageSize, List<SortDescriptor> sortings)
		{           
            int rowIndex = (pageIndex * pageSize);

            StringBuilder sqlStringBuilder = new StringBuilder();

            using (var conn = SVDBManager.OpenConnection())
            {
                sqlStringBuilder.AppendLines(new string[] {
                    "WITH article_baselinker_CTE(ArtId, ProductId, CategoryId, Name, PrefixIndex) ",
                    "AS ",
                    "( ",
                    "	SELECT ",
                    "		ab.art_id AS ArtId, ",
                    "		ab.product_id AS ProductId, ",
                    "		ab.category_id AS CategoryId, ",
                    "		a.nazwa AS Name, ",
                    "		a.prefiks_indeks AS PrefixIndex ",
                    "	FROM artykul_baselinker ab ",
                    "	JOIN artykul a ON a.art_id = ab.art_id ",
                    "/**where**/",
                    "/**orderby**/",
                    $"	OFFSET {rowIndex} ROWS FETCH NEXT {pageSize} ROWS ONLY ",
                    ") ",
                    $" SELECT row_number() OVER(/**orderby**/) + ({(pageIndex * pageSize)})  AS RowIndex, * FROM article_baselinker_CTE as cte "
                });

                var builder = new SqlBuilder();
                // AddTemplate keeps the template text, and Dapper resolves RawSql and Parameters
                // only when they are read, so Where and OrderBy calls made afterwards still reach
                // the final SQL.
                var template = builder.AddTemplate(sqlStringBuilder.ToString(), new { PageIndex = pageIndex, PageSize = pageSize });

                // Only rows whose article has rodzaj and aktywny both equal to 'T' come back,
                // whatever else the criteria ask for.
                builder.Where("a.rodzaj = 'T'");
                builder.Where("a.aktywny = 'T'");

                // With no name filter, the query requires a non-empty article name and a positive
                // art_id. The else-if test is the plain negation, so exactly one branch runs.
                if (string.IsNullOrEmpty(criteria.Name)) {
                    builder.Where("a.Nazwa > '' AND ab.art_id > 0");
                } else if (!string.IsNullOrEmpty(criteria.Name)) {
                    // The name is wrapped in % wildcards for a substring match: "bolt" becomes
                    // "%bolt%". Any % or _ inside the criteria keeps its wildcard meaning.
                    var concatSearchPhraseWithSqlPattern = $"%{criteria.Name}%";

                    if (!criteria.Name_IsDifferent) {
                        // Where calls are joined with AND, so a row has to match every filter.
                        builder.Where("a.Nazwa ILIKE :ArtName", new { ArtName = concatSearchPhraseWithSqlPattern });
                    } else {
                        // Name_IsDifferent inverts the match. In PostgreSQL NOT LIKE is
                        // case-sensitive, while the positive case uses case-insensitive ILIKE.
                        builder.Where("a.Nazwa NOT LIKE :ArtName", new { ArtName = concatSearchPhraseWithSqlPattern });
                    }
                }


                // The prefix index gets the same substring and inversion handling as the name.
                if (!string.IsNullOrEmpty(criteria.PrefixIndex)) {
                    var concatSearchPhraseWithSqlPattern = $"%{criteria.PrefixIndex}%";

                    if (!criteria.PrefixIndex_IsDifferent) {
                        builder.Where("a.prefiks_indeks ILIKE :PFX", new { PFX = concatSearchPhraseWithSqlPattern });
                    } else {
                        builder.Where("a.prefiks_indeks NOT LIKE :PFX", new { PFX = concatSearchPhraseWithSqlPattern });
                    }
                }

                // A null or zero ArticleId adds no article filter; any other value must equal
                // art_id exactly.
                if (criteria.ArticleId != null && criteria.ArticleId != 0) {
                    builder.Where("ab.art_id = :ArtId", new { ArtId = criteria.ArticleId });
                }


                // CategoryId "0" is treated like empty. Other values match as a case-insensitive
                // substring, so "12" also matches "312".
                if (!string.IsNullOrEmpty(criteria.CategoryId) && criteria.CategoryId != "0") {                    
                    var concatSearchPhraseWithSqlPattern = $"%{criteria.CategoryId}%";
                    builder.Where("ab.category_id ILIKE :CAT", new { CAT = concatSearchPhraseWithSqlPattern });
                }


                // ProductId has two sentinels: "NOTEXIST" selects unlinked rows and "EXIST"
                // selects linked ones. The test compares the wrapped pattern, which amounts to
                // comparing ProductId itself. Other values use a case-sensitive LIKE substring
                // match.
                if (!string.IsNullOrEmpty(criteria.ProductId)) {                    
                    var concatSearchPhraseWithSqlPattern = $"%{criteria.ProductId}%";

                    if(concatSearchPhraseWithSqlPattern == "%NOTEXIST%") {                        
                        builder.Where("ab.product_id is NULL");
                    } else if (concatSearchPhraseWithSqlPattern == "%EXIST%") {
                        builder.Where("ab.product_id is NOT NULL");
                    } else {
                        builder.Where("ab.product_id LIKE :PRD", new { PRD = concatSearchPhraseWithSqlPattern }); 
                    }                    
                }

                // Each sort field must be non-blank and contain only letters, digits, underscore,
                // dot or double quote, or it is skipped. Directions other than Ascending and
                // Descending add nothing. Fields apply in list order, so Name followed by ArtId
                // descending sorts by Name first, then ArtId DESC.
                if (sortings != null) {
                    foreach (var sorting in sortings)
                    {
                        if (!string.IsNullOrWhiteSpace(sorting.Field) && Regex.IsMatch(sorting.Field, "^[A-Za-z0-9_.\"]+$")) {                            
                            if (sorting.Direction == SortingDirection.Ascending) {
                                builder.OrderBy($"{sorting.Field}");
                            } else if (sorting.Direction == SortingDirection.Descending) {
                                builder.OrderBy($"{sorting.Field} DESC");
                            }
                        }
                    }
                }


                try
                {               

                    // Runs the count query first, on its own connection. An exception from it
                    // reaches the same catch and is logged together with this page's SQL.
                    this.GetArticle_BaseLinkerCountCommand();

                    // template.Parameters merges the PageIndex and PageSize object with the values
                    // passed to each Where call.
                    return conn.Query<ArticleBaseLinker>(template.RawSql, template.Parameters).ToList();
                }
                catch (Exception ex)
                {
                    // The log entry records the paging values, the criteria's debug text and the
                    // resolved SQL; the exception is then rethrown to the caller.
                    StringBuilder msgSB = new StringBuilder();
                    msgSB.AppendLine($"pageSize = {pageSize}, pageIndex ={pageIndex}, \n cryteria = {criteria?.ToDebugString()}");
                    msgSB.AppendLine("RAWSQL :\n " + template.RawSql);

                    new SVLog().ZapiszBlad("Baselinker - GetArticle_BaseLinkerPageCommandObject", msgSB.ToString(), ex);

                    throw ex;
                }
            }
		}
        
        /// <summary>
        /// Builds the same paged query as the object variant, but binds the page size as the
        /// :PageSize parameter instead of a literal. The offset is still interpolated.
        /// </summary>
        internal List<ArticleBaseLinker> GetArticle_BaseLinkerPageCommandDataTable(ArticleBaseLinkerSearchCriteria criteria, int pageIndex, int pageSize, List<SortDescriptor> sortings) {

            using (var conn = SVDBManager.OpenConnection()) {

                StringBuilder sqlStringBuilder = new StringBuilder();

                sqlStringBuilder.AppendLine("WITH article_baselinker_CTE(ArtId, ProductId, CategoryId, Name, PrefixIndex) ");
                sqlStringBuilder.AppendLine("AS ");
                sqlStringBuilder.AppendLine("( ");
                sqlStringBuilder.AppendLine("SELECT ");
                sqlStringBuilder.AppendLine(" ab.art_id AS ArtId, ");
                sqlStringBuilder.AppendLine(" ab.product_id AS ProductId, ");
                sqlStringBuilder.AppendLine(" ab.category_id AS CategoryId, ");
                sqlStringBuilder.AppendLine(" a.nazwa AS Name, ");
                sqlStringBuilder.AppendLine(" a.prefiks_indeks AS PrefixIndex ");
                sqlStringBuilder.AppendLine("   FROM artykul_baselinker ab ");
                sqlStringBuilder.AppendLine("   JOIN artykul a ON a.art_id = ab.art_id ");
                sqlStringBuilder.AppendLine("/**where**/");
                sqlStringBuilder.AppendLine("/**orderby**/");

                int rowIndex = (pageIndex * pageSize);
                sqlStringBuilder.AppendLine($"   OFFSET {rowIndex} ROWS FETCH NEXT :PageSize ROWS ONLY ");
                sqlStringBuilder.AppendLine(") ");
                sqlStringBuilder.AppendLine($" SELECT row_number() OVER(/**orderby**/) + ({(pageIndex * pageSize)})  AS RowIndex, * FROM article_baselinker_CTE as cte ");


                var builder = new SqlBuilder();
                var template = builder.AddTemplate(sqlStringBuilder.ToString(), new { PageIndex = pageIndex, PageSize = pageSize });

                // The same filters and sortings as the object variant, each joined with AND.
                builder.Where("a.rodzaj = 'T'");
                builder.Where("a.aktywny = 'T'");
                if (!string.IsNullOrEmpty(criteria.Name)) {
                    builder.Where(criteria.Name_IsDifferent ? "a.Nazwa NOT LIKE :ArtName" : "a.Nazwa ILIKE :ArtName", new { ArtName = $"%{criteria.Name}%" });
                }
                if (!string.IsNullOrEmpty(criteria.PrefixIndex)) {
                    builder.Where(criteria.PrefixIndex_IsDifferent ? "a.prefiks_indeks NOT LIKE :PFX" : "a.prefiks_indeks ILIKE :PFX", new { PFX = $"%{criteria.PrefixIndex}%" });
                }
                if (criteria.ArticleId != null && criteria.ArticleId != 0) {
                    builder.Where("ab.art_id = :ArtId", new { ArtId = criteria.ArticleId });
                }
                if (!string.IsNullOrEmpty(criteria.CategoryId) && criteria.CategoryId != "0") {
                    builder.Where("ab.category_id ILIKE :CAT", new { CAT = $"%{criteria.CategoryId}%" });
                }
                // The ProductId sentinels are checked before the empty test. A null ProductId
                // matches neither and adds no filter.
                if (criteria.ProductId == "NOTEXIST") {
                    builder.Where("ab.product_id is NULL");
                } else if (criteria.ProductId == "EXIST") {
                    builder.Where("ab.product_id is NOT NULL");
                } else if (!string.IsNullOrEmpty(criteria.ProductId)) {
                    builder.Where("ab.product_id LIKE :PRD", new { PRD = $"%{criteria.ProductId}%" });
                }
                // A null sortings list is treated as empty. SortingDirection.None is skipped, and
                // any other direction except Descending sorts ascending.
                foreach (var sorting in sortings ?? new List<SortDescriptor>()) {
                    if (!string.IsNullOrWhiteSpace(sorting.Field) && Regex.IsMatch(sorting.Field, "^[A-Za-z0-9_.\"]+$") && sorting.Direction != SortingDirection.None) {
                        builder.OrderBy(sorting.Direction == SortingDirection.Descending ? $"{sorting.Field} DESC" : sorting.Field);
                    }
                }

                // The default filter is added last, and only when ArticleId is null and both name
                // and prefix index are empty. Unlike the object variant, an ArticleId of 0 or a
                // prefix filter without a name skips it. Its position in the code does not matter,
                // because all Where clauses are ANDed.
                if (criteria.ArticleId == null && string.IsNullOrEmpty(criteria.Name) && string.IsNullOrEmpty(criteria.PrefixIndex)) {
                    builder.Where("a.Nazwa > '' AND ab.art_id > 0");
                }

                try {                   

                    this.GetArticle_BaseLinkerCountCommand();

                    return conn.Query<ArticleBaseLinker>(template.RawSql, template.Parameters).ToList();

                } catch (Exception ex) {
                    // Logs the paging values and the SQL, without the criteria, then rethrows.
                    new SVLog().ZapiszBlad("Baselinker - GetArticle_BaseLinkerPageCommandDataTable", $"PAGESIZE:{pageSize} , PAGEINDEX:{pageIndex} \n RAWSQL :\n {template.RawSql}", ex);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Counts link rows with a positive art_id whose product_id is NULL or empty; LIKE ''
        /// without wildcards matches only the empty string. It does not join artykul, so the page
        /// query's active and type filters do not apply.
        /// </summary>
        public int GetArticle_BaseLinkerCountCommand()
		{

			string sql = @"SELECT COUNT(ab.art_id) FROM artykul_baselinker ab WHERE (product_id IS NULL OR product_id LIKE '') AND ab.art_id > 0";

			try
			{
				using(var conn = SVDBManager.OpenConnection())
				{
					return conn.QuerySingle<int>(sql);
				}

			}
			catch(Exception ex)
			{
				
				throw ex;
			}
		}

		/// <summary>
		/// Returns only link rows where both product_id and category_id are set. Name and prefix
		/// index are not selected, so they keep their default values in the results.
		/// </summary>
		public ArticleBaseLinker[] GetAllArticlesConnectedWithBaseLinker()
		{

			string sql = @"SELECT 
                                ab.art_id AS ArtId ,
                                ab.product_id AS ProductId,
                                ab.category_id AS CategoryId
                              FROM artykul_baselinker ab 
                              WHERE ab.product_id is not null AND ab.category_id is not null";
			try
			{
				using(var conn = SVDBManager.OpenConnection())
				{
					return conn.Query<ArticleBaseLinker>(sql).ToArray();
				}

			}
			catch(Exception ex)
			{
				
				throw ex;
			}
		}

		/// <summary>
		/// Runs the same joined query as GetArticle_BaseLinkerCommand but returns an array; no
		/// filter on prefiks_indeks is applied.
		/// </summary>
		public ArticleBaseLinker[] GetAllBaseLinkerArticlesWithSKU()
		{

			string sql = @"SELECT 
                                ab.art_id AS ArtId ,
                                ab.product_id AS ProductId,
                                ab.category_id AS CategoryId,
                                a.nazwa AS Name,
                                a.prefiks_indeks AS PrefixIndex
                              FROM artykul_baselinker ab 
                              JOIN artykul a ON a.art_id = ab.art_id";

			try
			{
				using (var conn = SVDBManager.OpenConnection())
				{
					return conn.Query<ArticleBaseLinker>(sql).ToArray();
				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// product_id is compared as text, so the ids are turned into strings. Dapper expands the
		/// sequence into one parameter per element for the IN list.
		/// </summary>
		public ArticleBaseLinker[] GetBaseLinkerArticlesForGivenProducts(int[] productIds)
		{

			string sql = @"SELECT 
                                ab.art_id AS ArtId ,
                                ab.product_id AS ProductId,
                                ab.category_id AS CategoryId,
                                a.nazwa AS Name,
                                a.prefiks_indeks AS PrefixIndex
                              FROM artykul_baselinker ab 
                              JOIN artykul a ON a.art_id = ab.art_id 
                              WHERE ab.product_id in :productIds";
			try
			{
				using (var conn = SVDBManager.OpenConnection())
				{
					return conn.Query<ArticleBaseLinker>(sql, new { productIds = productIds.Select(id => id.ToString()) }).ToArray();
				}

			}
			catch (Exception ex)
			{
				// A null productIds throws inside the try as well, so it is logged here and the
				// method returns null.
				new SVLog().ZapiszBlad("GetBaseLinkerArticlesForGivenProducts", "Wystąpił błąd podczas odczytu artykułów po Id produktów", ex);
			}

			// Callers must handle null, because it is returned (and logged) on any error.
			return null;
		}

		/// <summary>
		/// Removes the link row for artId and returns the number of rows deleted, which is 0 when
		/// none existed; the artykul row itself is not touched.
		/// </summary>
		public int DeleteArticle_BaseLinkerCommand(int artId)
		{

			string sql = "DELETE FROM artykul_baselinker Where art_id = :artId";
			try
			{
				using(var conn = SVDBManager.OpenConnection())
				{
					return conn.Execute(sql, new { artId = artId });
				}

			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// PostgreSQL upsert keyed on art_id, which needs a unique constraint on that column. With
		/// update true, an existing row gets the new product_id and category_id, and
		/// article_stock_config is kept. With false, the existing row is left as is and the call
		/// returns 0. param supplies ArtId, ProductId and CategoryId by name.
		/// </summary>
		public int InsertOrUpdateArticle_BaseLinkerCommand(ArticleBaseLinkerBase param, bool update = true)
		{
			//INSERT OR UPDATE (on conflict)
			string updateOrNothing = update ? @"UPDATE 
                                SET 
                                product_id = :ProductId, 
                                category_id =:CategoryId" : "NOTHING";

			string sql =
				@"INSERT INTO artykul_baselinker
                                    (art_id, product_id, category_id) 
                              VALUES(:ArtId, :ProductId, :CategoryId) 
                              ON CONFLICT(art_id) DO " + updateOrNothing;
			try
			{
				using(var conn = SVDBManager.OpenConnection())
				{
					return conn.Execute(sql, param);
				}

			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Nulls the product and category on the row with ArtId and on every other row holding the
		/// same ProductId and CategoryId pair, so a product mapping is removed from all articles at
		/// once. If ProductId or CategoryId is null, "= NULL" is never true and only the art_id
		/// match applies. Returns the number of rows changed.
		/// </summary>
		public int ClearArticle_BaseLinkerCommand(ArticleBaseLinkerBase param)
		{

			string sql = @"UPDATE artykul_baselinker
                                SET product_id = NULL, category_id = NULL
                                WHERE 
                                art_id =:ArtId OR (
                                product_id  =:ProductId AND
                                category_id =:CategoryId)";


			try
			{
				using(var conn = SVDBManager.OpenConnection())
				{
					return conn.Execute(sql, param);
				}

			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Returns null when no link row exists for articleId; QuerySingleOrDefault throws if more
		/// than one row matches.
		/// </summary>
		public ArticleBaseLinkerBase GetSingleArticle_BaseLinkerCommand(int articleId)
		{

			string sql = @"SELECT 
                                art_id AS ArtId ,
                                product_id AS ProductId,
                                category_id AS CategoryId
                              FROM artykul_baselinker
                              WHERE art_id = :articleId";

			try
			{
				using(var conn = SVDBManager.OpenConnection())
				{
					return conn.QuerySingleOrDefault<ArticleBaseLinkerBase>(sql, new { articleId = articleId });
				}

			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Looks up a link row by exact prefiks_indeks. It returns null when nothing matches and
		/// throws if several linked articles share that prefix index.
		/// </summary>
		public ArticleBaseLinkerBase GetSingleArticleBySKU_BaseLinkerCommand(string sku)
		{

			string sql = @"SELECT 
								ab.art_id AS ArtId ,
                                ab.product_id AS ProductId,
                                ab.category_id AS CategoryId,
                                a.nazwa AS Name,
                                a.prefiks_indeks AS PrefixIndex
                              FROM artykul_baselinker ab 
                              JOIN artykul a ON a.art_id = ab.art_id
							WHERE a.prefiks_indeks = :sku";

			try
			{
				using (var conn = SVDBManager.OpenConnection())
				{
					return conn.QuerySingleOrDefault<ArticleBaseLinkerBase>(sql, new { sku = sku });
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Returns the raw JSON text stored for the article. ExecuteScalar gives null both when
		/// there is no link row and when the column is NULL, so callers cannot tell these cases
		/// apart.
		/// </summary>
		public string GetSingleArticleStockConfig_BaseLinkerCommand(int articleId)
		{

			var sql = new StringBuilder();

			sql.AppendLine(@"SELECT");
			sql.AppendLine(@"     article_stock_config AS Json");
			sql.AppendLine(@"FROM");
			sql.AppendLine(@"     artykul_baselinker");
			sql.AppendLine(@"WHERE art_id = :articleId");


			try
			{
				using (var conn = SVDBManager.OpenConnection())
				{
					return conn.ExecuteScalar<string>(sql.ToString(), new { articleId = articleId });

				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Only updates an existing link row and returns the number of rows affected. When the
		/// article has no link row the result is 0 and nothing is stored.
		/// </summary>
		public int SetSingleArticleStockConfig_BaseLinkerCommand(int articleId, string jsonStockConfig)
		{

			var sql = new StringBuilder();

			sql.AppendLine(@"UPDATE ");
			sql.AppendLine(@"     artykul_baselinker");
			sql.AppendLine(@"SET ");
			sql.AppendLine(@"    article_stock_config = :jsonStockConfig");
			sql.AppendLine(@"WHERE ");
			sql.AppendLine(@"     art_id = :articleId");

			try
			{
				using (var conn = SVDBManager.OpenConnection())
				{
					return conn.Execute(sql.ToString(), new { jsonStockConfig = jsonStockConfig, articleId = articleId });
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Pages through distinct non-empty product ids; "product_id &gt; ''" excludes both NULL
		/// and empty strings. Without an ORDER BY, a page holds ids in whatever order the database
		/// returns them. pageIndex 3 with the default size of 1000 gives OFFSET 3000.
		/// </summary>
		public List<string> GetBaseLinkerProductsIds(int pageIndex, int pageSize = 1000)
		{

			int rowIndex = (pageIndex * pageSize);

			using (var conn = SVDBManager.OpenConnection())
			{
				var sqlStringBuilder = new StringBuilder();

				sqlStringBuilder.AppendLine("WITH baseLinker_products_CTE(ProductId) ");
				sqlStringBuilder.AppendLine(" AS ");
				sqlStringBuilder.AppendLine(" ( ");
				sqlStringBuilder.AppendLine(" SELECT ");
				sqlStringBuilder.AppendLine(" DISTINCT product_id AS ProductId ");
				sqlStringBuilder.AppendLine(" 	FROM artykul_baselinker ab ");
				sqlStringBuilder.AppendLine(" 	WHERE product_id > '' ");
				sqlStringBuilder.AppendLine($" OFFSET {rowIndex} ROWS FETCH NEXT :PageSize ROWS ONLY ");
				sqlStringBuilder.AppendLine(" ) ");

                sqlStringBuilder.AppendLine($"   SELECT row_number() OVER() + ({(pageIndex * pageSize)})  AS RowIndex, * FROM baseLinker_products_CTE as cte ");

                var builder = new SqlBuilder();
				var template = builder.AddTemplate(sqlStringBuilder.ToString(),
					new { PageIndex = pageIndex, PageSize = pageSize });

				try
				{
					// Rows are mapped to ArticleBaseLinker and only ProductId is kept from each.
					return conn.Query<ArticleBaseLinker>(template.RawSql, template.Parameters).AsEnumerable().Select(x => x.ProductId).ToList();
				}
				catch (Exception ex)
				{
					new SVLog().ZapiszBlad("GetArticle_BaseLinkerPageCommandObject", $"=> \n PAGESIZE:{pageSize} , PAGEINDEX:{pageIndex} \n RAWSQL :\n {template.RawSql}", ex);
					throw ex;
				}
			}
		}

        /// <summary>
        /// Returns id, name, prefix index and VAT percentage for the given article ids. Articles
        /// without a matching s_stawka_vat row are dropped by the inner join, and ids with no
        /// article are simply absent from the result. Passing no ids gives an empty array.
        /// </summary>
        public SimpleArticle[] GetSimpleArticles(params int[] artIds) {
         
            var sql = new StringBuilder()
                .AppendLines(new string[] {
                    "SELECT ",
                    "	a.art_id AS Id ,",
                    "	a.nazwa AS Name ,",
                    "	a.prefiks_indeks AS PrefixIndex ,",
                    "	sv.procent_vat AS PercentVatRate ",
                    "FROM artykul a",
                    "	JOIN s_stawka_vat sv ON a.nr_stawki_vat = sv.nr_stawki_vat ",
                    "WHERE a.art_id IN :articleIds "
                });

            

            try {

                // Ids are queried in batches of 1000, each on a new connection. For example, 2500
                // ids run three queries of 1000, 1000 and 500, and the results are appended in
                // batch order.
                int take = 1000;
                List<SimpleArticle> simpleArticles = new List<SimpleArticle>();

                for (int i = 0; i < artIds.Count(); i += take) {
                    var range = artIds.Skip(i).Take(take);

                    using (var conn = SVDBManager.OpenConnection()) {                        
                        simpleArticles.AddRange(conn.Query<SimpleArticle>(sql.ToString(), new { articleIds = range }).ToList());
                    }
                }

                return simpleArticles.ToArray();

            } catch (Exception ex) {
                // Any failure, including a null array, is logged and the method returns null; rows
                // already read from earlier batches are discarded.
                new SVLog().ZapiszBlad("GetSimpleArticles", $"Wystąpił błąd podczas odczytu artykułów po Id ", ex);
            }


            return null;
        }
    }
}
