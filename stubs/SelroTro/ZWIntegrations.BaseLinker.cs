// Stand-in for the ERP's integration gateway, BaseLinker catalogue members: forwards to the part 026
// database commands under the names the part 018 services call, converting where the forms differ.
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Entities.MotoProfil;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using GALBEVIA.Integrations.BaseLinker.Common.Search;
using GALBEVIA.Integrations.BaseLinker.Common.Sort;
using GALBEVIA.Integrations.BaseLinker.DB;
using GALBEVIA.Integrations.BaseLinker.DB.Cmd;
using Newtonsoft.Json;

namespace SelroTro.Zwrotnica
{
    public partial class ZWIntegrations
    {
        // Article links (artykul_baselinker)
        public List<ArticleBaseLinker> GetArticle_BaseLinkerCommand() => new ArticleBaseLinkerDBCommands().GetArticle_BaseLinkerCommand();

        public int DeleteArticle_BaseLinkerCommand(int artId) => new ArticleBaseLinkerDBCommands().DeleteArticle_BaseLinkerCommand(artId);

        public List<ArticleBaseLinker> GetArticle_BaseLinkerPageCommand(ArticleBaseLinkerSearchCriteria searchCriteria, int pageIndex, int rowsToReturn, List<SortDescriptor> sortings, CacheType cacheType) =>
            new ArticleBaseLinkerDBCommands().GetArticle_BaseLinkerPageCommand(searchCriteria, pageIndex, rowsToReturn, sortings, cacheType);

        public int GetArticle_BaseLinkerCountCommand() => new ArticleBaseLinkerDBCommands().GetArticle_BaseLinkerCountCommand();

        public int InsertOrUpdateArticle_BaseLinkerCommand(ArticleBaseLinkerBase param, bool update) =>
            new ArticleBaseLinkerDBCommands().InsertOrUpdateArticle_BaseLinkerCommand(param, update);

        public ArticleBaseLinkerBase GetSingleArticle_BaseLinkerCommand(int articleId) => new ArticleBaseLinkerDBCommands().GetSingleArticle_BaseLinkerCommand(articleId);

        public ArticleBaseLinkerBase GetSingleArticleBySKU_BaseLinkerCommand(string sku) => new ArticleBaseLinkerDBCommands().GetSingleArticleBySKU_BaseLinkerCommand(sku);

        public string GetSingleArticleStockConfig_BaseLinkerCommand(int articleId) => new ArticleBaseLinkerDBCommands().GetSingleArticleStockConfig_BaseLinkerCommand(articleId);

        public int SetSingleArticleStockConfig_BaseLinkerCommand(int articleId, string jsonConfig) =>
            new ArticleBaseLinkerDBCommands().SetSingleArticleStockConfig_BaseLinkerCommand(articleId, jsonConfig);

        public int ClearArticle_BaseLinkerCommand(ArticleBaseLinkerBase param) => new ArticleBaseLinkerDBCommands().ClearArticle_BaseLinkerCommand(param);

        public List<string> GetBaseLinkerProductsIds(int pageIndex, int pageSize) => new ArticleBaseLinkerDBCommands().GetBaseLinkerProductsIds(pageIndex, pageSize);

        public ArticleBaseLinker[] GetAllArticlesConnectedWithBaseLinker() => new ArticleBaseLinkerDBCommands().GetAllArticlesConnectedWithBaseLinker();

        public ArticleBaseLinker[] GetAllBaseLinkerArticlesWithSKU() => new ArticleBaseLinkerDBCommands().GetAllBaseLinkerArticlesWithSKU();

        public ArticleBaseLinker[] GetBaseLinkerArticlesForGivenProducts(int[] productIds) => new ArticleBaseLinkerDBCommands().GetBaseLinkerArticlesForGivenProducts(productIds);

        /// <summary>One article of 026's GetSimpleArticles; null when it is not found.</summary>
        public SimpleArticle GetSimpleArticle(int artId) => new ArticleBaseLinkerDBCommands().GetSimpleArticles(artId)?.FirstOrDefault();

        // Products (artykul)
        public Product GetProductFromDB(int art_id) => new ProductDBCommands().GetProductFromDB(art_id);

        public List<Product> GetProductsFromDB(List<int> art_ids) => new ProductDBCommands().GetProductsFromDB(art_ids);

        public List<Product> GetProductsFromDB(List<string> skus) => new ProductDBCommands().GetProductsFromDB(skus);

        // Warehouses and stocks
        public IEnumerable<Warehouse> GetLocalWarehouses() => new StocksDBCommands().GetLocalWarehouses();

        public IEnumerable<Warehouse> GetMotoProfilWarehouses() => new StocksDBCommands().GetMotoProfilWarehouses();

        public IEnumerable<Warehouse> GetAlternativeProvidersWarehouses() => new StocksDBCommands().GetAlternativeProvidersWarehouses();

        /// <summary>026 answers the stocks as JSON; the services take them as a dictionary.</summary>
        public Dictionary<string, int> GetStocks(List<Warehouse> warehouses, string article_id, StoreType storeType) =>
            JsonConvert.DeserializeObject<Dictionary<string, int>>(new StocksDBCommands().GetStocks(warehouses, article_id, storeType));

        // Contractor prices
        public decimal GetPrices(string prefixIndex, ContractorPriceInfo contractor) =>
            new ContractorPriceDBCommands().GetPrice(contractor.FiliaId, prefixIndex, contractor.ContractorId, contractor.CalculateNegativeDiscount, contractor.CurrencyNumber);

        public ArticlePriceDetails GetPriceDetails(string prefiksIndeks) => new ContractorPriceDBCommands().GetPriceDetails(prefiksIndeks);

        public Dictionary<string, decimal> GetProductPrefixRate() => new ContractorPriceDBCommands().GetProductPrefixRate();
    }
}
