/*
 * Runs the BaseLinker catalogue services against an HTTP endpoint set from a JSON string, and
 * against the database tables they read. Connect loads that config and fetches the storages, which
 * fills the list of available API methods and saves the config in the e-commerce settings.
 * Articles resets two articles and their reference rows with SQL for the tests that need them. The
 * saved config is shared state, so the class captures the previously stored config at construction
 * and writes it back in Dispose. The tests cover storages, an unreachable address, categories,
 * products, links with paging and filters, stock sums, contractor prices and JSON details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using GALBEVIA.ECommerce.Service;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack;
using GALBEVIA.Integrations.BaseLinker.Common.Parameters;
using GALBEVIA.Integrations.BaseLinker.Common.Search;
using GALBEVIA.Integrations.BaseLinker.Common.Sort;
using GALBEVIA.Integrations.BaseLinker.DB.Cmd;
using GALBEVIA.Integrations.BaseLinker.Parameters.Products;
using GALBEVIA.Integrations.BaseLinker.Parameters.Products.Update;
using GALBEVIA.Integrations.BaseLinker.Responses.Products;
using GALBEVIA.Integrations.BaseLinker.Services;
using GALBEVIA.Integrations.BaseLinker.Services.Config;
using Newtonsoft.Json;
using SelroTro.MotoDB;
using Xunit;
using static GALBEVIA.Tests.Db;

namespace GALBEVIA.Tests.BaseLinker
{
    /// <summary>The catalogue jobs through the 018 services, against the stand-in BaseLinker API and the database.</summary>
    public class CatalogueTests : IDisposable
    {
        /// <summary>
        /// The config JSON that ConfigLoader parses; a variant with a wrong token is derived from
        /// it by string replacement.
        /// </summary>
        const string Config = "{\"Token\":\"stand-in-token\",\"BaseUrl\":\"http://127.0.0.1:5080/baselinker/connector.php\"}";

        /// <summary>Points the client at the stand-in and loads the method list, as the storages job does.</summary>
        static void Connect()
        {
            ConfigLoader.Config_FromJson(Config);
            // A non-null storage list together with a null error is what counts as a working
            // connection here.
            Assert.NotNull(new StorageService().GetStorages(out var error));
            Assert.Null(error);
        }

        /// <summary>Articles 98101 (linked to nothing yet) and 98102 with VAT 23%, both of prefix TST.</summary>
        static void Articles()
        {
            // Removes the link, stock and extra stock rows before the articles they refer to. It
            // then upserts VAT rate 98 at 23 percent and warehouse 98, so reruns start from the
            // same state. Article 98101 sells at 50 and 98102 at 80.
            Sql(@"delete from mbiz.artykul_baselinker where art_id in (98101, 98102); delete from mbiz.artykul where art_id in (98101, 98102);
                  delete from mbiz.magazyn where art_id = 98101; delete from mbiz.artykul_motoprofil where art_id = 98101;
                  insert into mbiz.s_stawka_vat values (98, 23) on conflict (nr_stawki_vat) do update set procent_vat = 23;
                  insert into mbiz.s_magazyn (nr_magazynu, nazwa, aktywny, do_sprzedazy_online, filia_id) values (98, 'T98', 'T', 'T', 98) on conflict do nothing;
                  insert into mbiz.artykul (art_id, prefiks, prefiks_indeks, nazwa, nr_stawki_vat, podstawowa_cena_zbytu, nr_waluty_zbytu, nr_grupy_rabatowej, cena_bazowa) values
                    (98101, 'TST', 'TST-98101', 'Testowy filtr 98101', 98, 50, 1, 98, 30), (98102, 'TST', 'TST-98102', 'Testowy olej 98102', 98, 80, 1, 98, 60)");
        }

        [Fact]
        public void StoragesLoadTheMethodListAndSaveTheConfig()
        {
            Connect();
            Assert.Contains("getProductsList", ConfigCommon.AvaiableMethods);
            Assert.Contains("getProductsList", new ECommerceSettingsService().BaseLinkerConfigJson);

            // With a changed token, GetStorages returns null and the error carries the API's error
            // code. Connecting again afterwards saves the working config for the tests that
            // follow.
            ConfigLoader.Config_FromJson(Config.Replace("stand-in-token", "wrong"));
            Assert.Null(new StorageService().GetStorages(out var error));
            Assert.Contains("ERROR_BAD_TOKEN", error);
            Connect();
        }

        [Fact]
        public void ProductCallsToAnAddressWhereNothingListensGiveTheirError()
        {
            Connect();
            var url = ConfigCommon.BaseUrl;
            // BaseUrl is static shared state, so it is pointed where no server answers and
            // restored in the finally block.
            ConfigCommon.BaseUrl = "http://127.0.0.1:1/connector.php";
            try
            {
                var service = new ProductService();
                // Adding and deleting report a communication error text instead of throwing, and
                // DeleteProduct also returns null.
                service.AddProduct(new Product(), ConfigCommon.DefaultStorageId, "Produkt", 0, new ArticleBaseLinker { ArtId = 98101 }, out var error);
                Assert.Contains("komunikacji z BaseLinker-em", error);
                Assert.Null(service.DeleteProduct("1", "0", out error));
                Assert.Contains("komunikacji z BaseLinker-em", error);
                // GetAllProducts runs on a task with a 30-second limit, so a hang fails the test
                // instead of blocking it. On the failed connection it returns null.
                var all = System.Threading.Tasks.Task.Run(() => ProductHelper.GetAllProducts());
                Assert.True(all.Wait(TimeSpan.FromSeconds(30)));
                Assert.Null(all.Result);
            }
            finally
            {
                ConfigCommon.BaseUrl = url;
            }
        }

        [Fact]
        public void CategoryAddedListedAndDeleted()
        {
            Connect();
            var service = new CategoriesService();
            // The Guid keeps each run's category name distinct from any left on the server by
            // earlier runs.
            var name = "Kategoria " + Guid.NewGuid();
            var id = service.AddCategory(ConfigCommon.DefaultStorageId, name, out var error);
            Assert.Null(error);
            Assert.Contains(service.GetCategories(ConfigCommon.DefaultStorageId, out error), c => c.category_id == id && c.name == name);

            service.DeleteCategory(ConfigCommon.DefaultStorageId, id, out error);
            Assert.Null(error);
            Assert.DoesNotContain(service.GetCategories(ConfigCommon.DefaultStorageId, out error), c => c.category_id == id);
            // Deleting the same id a second time gives the API's category-id error.
            service.DeleteCategory(ConfigCommon.DefaultStorageId, id, out error);
            Assert.Contains("ERROR_CATEGORY_ID", error);
        }

        [Fact]
        public void ArticleSentAsProductLinkedPricedAndDeleted()
        {
            Connect();
            Articles();
            var service = new ProductService();
            var link = new ArticleBaseLinker { ArtId = 98101 };
            var article = service.GetProductFromDB(98101);
            // AddProduct fills link.ProductId, which must equal the product id stored in the link
            // row for article 98101.
            service.AddProduct(article, ConfigCommon.DefaultStorageId, article.Name, 0, link, out var error);
            Assert.Null(error);
            Assert.Equal(link.ProductId, new ArticleBaseLinkerService().GetSingleArticle_BaseLinkerCommand(98101).ProductId);

            Sql("update mbiz.artykul set podstawowa_cena_zbytu = 55.5 where art_id = 98101");
            // After the base price is raised to 55.5, only a price update is sent, and it reports
            // exactly one product changed.
            var prices = service.GetProductsFromDB(new List<int> { 98101 }).Select(p => new ProductUpdatePrice(int.Parse(link.ProductId), null, p.PriceBrutto, null, p.TaxRate));
            Assert.Equal(1, service.UpdateProductsPrices(prices.ToArray(), ConfigCommon.DefaultStorageId, out error).Counter);
            var product = ProductHelper.GetProducts(new List<string> { link.ProductId }).Single();
            // The product read back has the article's name, its prefixed index as SKU, the new
            // price 55.5 as the gross price, and the 23 percent tax rate.
            Assert.Equal(new { Name = "Testowy filtr 98101", SKU = "TST-98101", Price = 55.5f, Tax = 23 }, new { product.Name, product.SKU, Price = product.PriceBrutto, Tax = product.TaxRate });

            var deleted = service.DeleteProduct(product, out error);
            Assert.Null(error);
            // ClearArticle reports one link row changed for the deleted product.
            Assert.Equal(1, new ArticleBaseLinkerService().ClearArticle_BaseLinkerCommand(deleted));
            Assert.Empty(ProductHelper.GetProducts(new List<string> { link.ProductId }));
            // Deleting the removed product again returns null and gives the API's product-id
            // error.
            Assert.Null(service.DeleteProduct(link.ProductId, "0", out error));
            Assert.Contains("ERROR_PRODUCT_ID", error);
        }

        [Fact]
        public void LinksFoundBySkuAndNameClearedAndDeleted()
        {
            Articles();
            var service = new ArticleBaseLinkerService();
            // Both links are written straight to the database, without any call to the API.
            service.InsertOrUpdateArticle_BaseLinkerCommand(new ArticleBaseLinkerBase(98101, "98001", "7"));
            service.InsertOrUpdateArticle_BaseLinkerCommand(new ArticleBaseLinkerBase(98102, "98002", "7"));

            Assert.Equal("98002", service.GetSingleArticleBySKU_BaseLinkerCommand("TST-98102").ProductId);
            // The name search ignores case and matches part of the name, so it finds the filter
            // article but not the oil one.
            var page = service.GetArticle_BaseLinkerPageCommand(new ArticleBaseLinkerSearchCriteria { Name = "testowy filtr 9810" }, 0, 50, null, CacheType.Object);
            Assert.Equal(new[] { 98101 }, page.Select(l => l.ArtId));

            // The stock config is stored as raw JSON text and read back unchanged.
            Assert.Equal(1, service.SetSingleArticleStockConfig_BaseLinkerCommand(98101, "{}"));
            Assert.Equal("{}", service.GetSingleArticleStockConfig_BaseLinkerCommand(98101));
            // Clearing keeps the link row but empties its ProductId. Deleting removes the row, so
            // the lookup then returns null.
            Assert.Equal(1, service.ClearArticle_BaseLinkerCommand(service.GetSingleArticle_BaseLinkerCommand(98101)));
            Assert.Null(service.GetSingleArticle_BaseLinkerCommand(98101).ProductId);
            Assert.Equal(1, service.DeleteArticle_BaseLinkerCommand(98102));
            Assert.Null(service.GetSingleArticle_BaseLinkerCommand(98102));
        }

        [Theory]
        [InlineData(CacheType.Object)]
        [InlineData(CacheType.DataTable)]
        public void PageKeepsOnlyActiveLinksMatchingEveryFilterInTheirOrder(CacheType cacheType)
        {
            Articles();
            var service = new ArticleBaseLinkerService();
            service.InsertOrUpdateArticle_BaseLinkerCommand(new ArticleBaseLinkerBase(98101, "98001", "7"));
            service.InsertOrUpdateArticle_BaseLinkerCommand(new ArticleBaseLinkerBase(98102, "98002", "7"));
            // Page sorts by Name in the given direction, with None as the default, and returns
            // article ids in page order. The theory runs every check once for each cache type.
            IEnumerable<int> Page(ArticleBaseLinkerSearchCriteria criteria, SortingDirection direction = SortingDirection.None) =>
                service.GetArticle_BaseLinkerPageCommand(criteria, 0, 50, new List<SortDescriptor> { new SortDescriptor(direction, "Name") }, cacheType).Select(l => l.ArtId);

            // Filters combine: the name "testowy" matches both articles and the index narrows the
            // result to 98102.
            Assert.Equal(new[] { 98102 }, Page(new ArticleBaseLinkerSearchCriteria { Name = "testowy", PrefixIndex = "TST-98102" }));
            // PrefixIndex_IsDifferent inverts the index filter, keeping the articles whose index
            // is not TST-98101.
            Assert.Equal(new[] { 98102 }, Page(new ArticleBaseLinkerSearchCriteria { Name = "testowy", PrefixIndex = "TST-98101", PrefixIndex_IsDifferent = true }));
            // Sorting by name in descending order puts "Testowy olej" before "Testowy filtr", so
            // 98102 comes first.
            Assert.Equal(new[] { 98102, 98101 }, Page(new ArticleBaseLinkerSearchCriteria { PrefixIndex = "TST-9810" }, SortingDirection.Descending));
            Sql("update mbiz.artykul set aktywny = 'N' where art_id = 98101");
            // Once 98101 is set inactive, the same query leaves it out.
            Assert.Equal(new[] { 98102 }, Page(new ArticleBaseLinkerSearchCriteria { PrefixIndex = "TST-9810" }));
        }

        [Fact]
        public void StockSumsTheArticlesWarehousesUnderItsRules()
        {
            Articles();
            // Warehouse 98's row is expected to give 5 and the other source's column gives 9, a
            // sum of 14. The config sets MaximumStock to 12 with IgnoreMaximumStock false, so the
            // total is capped at 12.
            Sql(@"insert into mbiz.magazyn values (98101, 98, 10, 2, 3);
                  insert into mbiz.artykul_motoprofil (art_id, stan_magazyn_chorzow) values (98101, 9);
                  insert into mbiz.artykul_baselinker (art_id, article_stock_config) values (98101, :config)",
                new { config = "{\"IgnoreFixedStock\":true,\"IgnoreMaximumStock\":false,\"MaximumStock\":12,\"WarehousesSettings\":[" +
                    "{\"ID\":\"98\",\"StoreType\":1,\"Calculate\":true,\"IgnoreMinimumStock\":true,\"IgnoreMaximumStock\":true}," +
                    "{\"ID\":\"CHORZOW\",\"StoreType\":2,\"Calculate\":true,\"IgnoreMinimumStock\":true,\"IgnoreMaximumStock\":true}]}" });

            Assert.Equal("12", new StocksBaseLinkerService().CalculateArticleStock("98101", out var warehouses));
            // The quantities per warehouse are still reported uncapped.
            Assert.Equal(new[] { "98=5", "CHORZOW=9" }, warehouses.Select(w => $"{w.ID}={w.ActualStockQuantity}").OrderBy(w => w));
        }

        [Fact]
        public void StocksLeaveOutWarehousesNotCalculated()
        {
            Articles();
            Sql("insert into mbiz.magazyn values (98101, 98, 10, 2, 3), (98101, 97, 4, 0, 0)");
            // Warehouse 97 leaves Calculate at its default of false, so GetStocks returns only 98
            // even though both stock rows exist.
            var warehouses = new List<Warehouse> { new Warehouse { ID = "98", StoreType = StoreType.Local, Calculate = true }, new Warehouse { ID = "97", StoreType = StoreType.Local } };

            Assert.Equal(new[] { "98" }, new StocksBaseLinkerService().GetStocks(warehouses, "98101", StoreType.Local).Keys);
        }

        [Fact]
        public void StockOfANonNumericIdFollowsTheSharedRules()
        {
            Articles();
            // The prefixed index and the numeric id are expected to give the same stock for an
            // article that has no stock config row.
            Assert.Equal(new StocksBaseLinkerService().CalculateArticleStock("98102"), new StocksBaseLinkerService().CalculateArticleStock("TST-98102"));
        }

        [Fact]
        public void ContractorPriceIsDiscountedInTheContractorsCurrency()
        {
            Articles();
            // The contractor uses currency 1 and discount group 98, the same group as the test
            // article, and TST gets a prefix rate of 1.2.
            Sql(@"delete from mbiz.rabat where kontr_id in (98501, 98502); delete from mbiz.kontrahent where kontr_id in (98501, 98502);
                  insert into mbiz.s_waluta values (1, 'PLN', 1, 1, 'T') on conflict do nothing;
                  insert into mbiz.s_prefiks values ('TST', 1.2, 'T') on conflict (prefiks) do update set przelicznik = 1.2, aktywny = 'T';
                  insert into mbiz.kontrahent (kontr_id, nazwa, filia_id, wyliczanie_ujemnego_rabatu, nr_waluty) values (98501, 'K1', 98, 'N', 1);
                  insert into mbiz.rabat values (98501, 98, 10, null)");
            var commands = new ContractorPriceDBCommands();
            var service = new ContractorPriceService();
            // GetPrices receives a product with only PrefixIndex set.
            var article = new Product { PrefixIndex = "TST-98101" };

            Assert.Equal(54.00m, service.GetPrices(article, commands.GetContractorPriceInfo(98501)));
            Assert.Equal(1.2m, service.GetProductPrefixRate()["TST"]);
        }

        [Fact]
        public void EmptyProductMapAndUnixTimes()
        {
            // An empty products array deserializes to an empty collection.
            var response = JsonConvert.DeserializeObject<GetProductDataResponse>("{\"status\":\"SUCCESS\",\"products\":[]}");
            Assert.Empty(response.Products);
            // The Unix converter writes whole seconds, dropping the 500 milliseconds.
            Assert.Equal("1700000000", JsonConvert.SerializeObject(new DateTime(2023, 11, 14, 22, 13, 20, 500, DateTimeKind.Utc), new UnixDateTimeConverter()));
        }

        /// <summary>
        /// Once Features is set, the serialized params contain a features array.
        /// </summary>
        [Fact]
        public void ProductFeaturesAreSent() =>
            Assert.Contains("\"features\": [", new AddProductParams(ConfigCommon.DefaultStorageId, "Produkt", 0) { Features = new List<Feature> { new Feature("Producent", "Bosch") } }.ToJson());

        /// <summary>The storages job saves its config: the one stored before the test (the user's) is put back.</summary>
        readonly string storedConfig = new ECommerceSettingsService().BaseLinkerConfigJson;

        /// <summary>
        /// xUnit calls Dispose after each test on its own instance. The field was read when that
        /// instance was built, before the test body ran, so the earlier config is written back even
        /// when the test fails.
        /// </summary>
        public void Dispose() => new ECommerceSettingsService().SaveSettings(new Dictionary<string, object> { ["BaseLinkerConfigJson"] = storedConfig });
    }
}
