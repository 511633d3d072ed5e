/*
 * Exposes article storage operations and two ways of turning article lists into DataTables. Each
 * data method creates a new ZWIntegrations instance and forwards its arguments unchanged, so the
 * class holds no state between calls. ToDataTable builds a table with fixed snake_case columns
 * from the constants below. ToDataTableView builds its columns by reflection over
 * ArticleBaseLinker's public properties. Both fill the same five values per article and return
 * null for a null input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using SelroTro.Zwrotnica;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using GALBEVIA.Integrations.BaseLinker.Common.Search;
using GALBEVIA.Integrations.BaseLinker.Common.Sort;
using GALBEVIA.Integrations.BaseLinker.Services.Config;

namespace GALBEVIA.Integrations.BaseLinker.Services
{
    public class ArticleBaseLinkerService
    {
        /// <summary>
        /// ToDataTable writes row cells by these names, so they must match the columns made by the
        /// parameterless GetColumnDefinition. A name that differs makes the DataRow indexer throw.
        /// </summary>
        private const string COL_ART_ID = "art_id";
        private const string COL_PRODUCT_ID = "product_id";
        private const string COL_CATEGORY_ID = "category_id";
        private const string COL_NAME = "name";
        private const string COL_PREFIXINDEX = "prefiks_indeks";
        private const string COL_STOCK_CONFIG = "article_stock_config";

        public List<ArticleBaseLinker> GetArticle_BaseLinkerCommand()
        {
            return new ZWIntegrations().GetArticle_BaseLinkerCommand();
        }

        public int DeleteArticle_BaseLinkerCommand(int artId)
        {
            return new ZWIntegrations().DeleteArticle_BaseLinkerCommand(artId);
        }

        public List<ArticleBaseLinker> GetArticle_BaseLinkerPageCommand(ArticleBaseLinkerSearchCriteria searchCriteria, int pageIndex, int rowsToReturn, List<SortDescriptor> sortings, CacheType cacheType)
        {
            return new ZWIntegrations().GetArticle_BaseLinkerPageCommand(searchCriteria, pageIndex, rowsToReturn, sortings, cacheType);
        }

        public int GetArticle_BaseLinkerCountCommand()
        {
            return new ZWIntegrations().GetArticle_BaseLinkerCountCommand();
        }

        public int InsertOrUpdateArticle_BaseLinkerCommand(ArticleBaseLinkerBase param, bool update = true)
        {
            return new ZWIntegrations().InsertOrUpdateArticle_BaseLinkerCommand(param, update);
        }

        public ArticleBaseLinkerBase GetSingleArticle_BaseLinkerCommand(int articleId)
        {
            return new ZWIntegrations().GetSingleArticle_BaseLinkerCommand(articleId);
        }

        public ArticleBaseLinkerBase GetSingleArticleBySKU_BaseLinkerCommand(string sku)
        {
            return new ZWIntegrations().GetSingleArticleBySKU_BaseLinkerCommand(sku);
        }

        public string GetSingleArticleStockConfig_BaseLinkerCommand(int articleId)
        {
            return new ZWIntegrations().GetSingleArticleStockConfig_BaseLinkerCommand(articleId);
        }

        public int SetSingleArticleStockConfig_BaseLinkerCommand(int articleId, string jsonConfig)
        {
            return new ZWIntegrations().SetSingleArticleStockConfig_BaseLinkerCommand(articleId, jsonConfig);
        }

        public int ClearArticle_BaseLinkerCommand(ArticleBaseLinkerBase param)
        {
            return  new ZWIntegrations().ClearArticle_BaseLinkerCommand(param);

        }
        /// <summary>
        /// pageSize defaults to 1000 and is forwarded as given, with pageIndex, to
        /// GetBaseLinkerProductsIds.
        /// </summary>
        public List<string> GetBaseLinkerProductIds(int pageIndex, int pageSize = 1000)
        {
            return new ZWIntegrations().GetBaseLinkerProductsIds(pageIndex, pageSize);
        }

        /// <summary>
        /// Clears the items one at a time through the single-item overload and adds up the counts
        /// each call returns. An empty collection gives 0. Items cleared before a throwing call
        /// stay cleared, because no call is undone.
        /// </summary>
        public int ClearArticle_BaseLinkerCommand(IEnumerable<ArticleBaseLinkerBase> paramCollection)
        {
            int _result = 0;
            foreach (var param in paramCollection)
            {
                _result += this.ClearArticle_BaseLinkerCommand(param);
            }
            return _result;

        }

        /// <summary>
        /// The column order here is the order of columns in tables built by ToDataTable: art_id as
        /// int, then four string columns.
        /// </summary>
        public DataColumn[] GetColumnDefinition()
        {
            return new[]
                {
                    new DataColumn(COL_ART_ID, typeof(int)),
                    new DataColumn(COL_PRODUCT_ID, typeof(string)),
                    new DataColumn(COL_CATEGORY_ID, typeof(string)),
                    new DataColumn(COL_NAME, typeof(string)),
                    new DataColumn(COL_PREFIXINDEX, typeof(string))
                };
        }

        /// <summary>
        /// Makes one column per public instance property, named and typed like the property. A type
        /// with three public properties gives three columns.
        /// </summary>
        public DataColumn[] GetColumnDefinition(Type mapingType)
        {
            if (mapingType == null)
            {
                throw new ArgumentNullException("mapingType","Nie można mapować/indeksować nieznanego typu!");
            }

            // Static properties are excluded, so only per-instance values become columns.
            var properties = mapingType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var dataColumns = new DataColumn[properties.Length];
            for (int i = 0; i < properties.Length; i++)
            {
                dataColumns[i] = new DataColumn(properties[i].Name, properties[i].PropertyType);
            }
            return dataColumns;
        }


        /// <summary>
        /// Columns come from ArticleBaseLinker's own property names, not the snake_case constants.
        /// Any column beyond the five filled below keeps its default value.
        /// </summary>
        public static DataTable ToDataTableView(IEnumerable<ArticleBaseLinker> articlesBaseLinker)
        {
            if (articlesBaseLinker == null)
            {
                return null;
            }
            var dataTable = new DataTable();
            dataTable.Columns.AddRange(new ArticleBaseLinkerService().GetColumnDefinition(typeof(ArticleBaseLinker)));
            foreach (var artBaseLinker in articlesBaseLinker)
            {
                var row = dataTable.NewRow();
                // These literals must equal the property names found by reflection, or the indexer
                // throws for the missing column.
                row["ArtId"] = artBaseLinker.ArtId;
                row["ProductId"] = artBaseLinker.ProductId;
                row["CategoryId"] = artBaseLinker.CategoryId;
                row["Name"] = artBaseLinker.Name;
                row["PrefixIndex"] = artBaseLinker.PrefixIndex;
                dataTable.Rows.Add(row);

            }
            return dataTable;
        }

        /// <summary>
        /// Same rows as ToDataTableView, but under the fixed snake_case column set.
        /// </summary>
        public static DataTable ToDataTable(IEnumerable<ArticleBaseLinker> articlesBaseLinker)
        {
            if (articlesBaseLinker == null)
            {
                return null;
            }
            var dataTable = new DataTable();
            dataTable.Columns.AddRange(new ArticleBaseLinkerService().GetColumnDefinition());

            foreach (var articleBaseLinker in articlesBaseLinker)
            {
                var row = dataTable.NewRow();
                row[COL_ART_ID] = articleBaseLinker.ArtId;
                row[COL_PRODUCT_ID] = articleBaseLinker.ProductId;
                row[COL_CATEGORY_ID] = articleBaseLinker.CategoryId;
                row[COL_NAME] = articleBaseLinker.Name;
                row[COL_PREFIXINDEX] = articleBaseLinker.PrefixIndex;
                dataTable.Rows.Add(row);

            }
            return dataTable;
        }

    }
}
