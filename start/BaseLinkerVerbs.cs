/*
 * Dispatches the baselinker command line: the first argument picks an area from a name-to-handler
 * table, and the remaining arguments go to that handler. Each handler calls the BaseLinker
 * services, turns a non-null service error into an exception through Check, and prints the
 * results. The storage, category, product, link, stock and price verbs are here; orders,
 * documents, journal and debt come from the order verbs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Integrations.BaseLinker.Common.Config;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using GALBEVIA.Integrations.BaseLinker.Common.Interface;
using GALBEVIA.Integrations.BaseLinker.Common.Search;
using GALBEVIA.Integrations.BaseLinker.Common.Sort;
using GALBEVIA.Integrations.BaseLinker.DB.Cmd;
using GALBEVIA.Integrations.BaseLinker.Parameters.Products.Update;
using GALBEVIA.Integrations.BaseLinker.Services;
using GALBEVIA.Integrations.BaseLinker.Services.Config;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>baselinker AREA ...: the BaseLinker jobs, each through the 018 services.</summary>
        static int BaseLinker(string[] args)
        {
            // Keys use the default case-sensitive comparer, so "Stock" would not match.
            var jobs = new Dictionary<string, Func<string[], int>>
            {
                ["storages"] = BaseLinkerStorages,
                ["categories"] = BaseLinkerCategories,
                ["products"] = BaseLinkerProducts,
                ["links"] = BaseLinkerLinks,
                ["stock"] = BaseLinkerStock,
                ["prices"] = BaseLinkerPrices,
                ["orders"] = BaseLinkerOrders, ["documents"] = BaseLinkerDocuments, ["journal"] = BaseLinkerJournal, ["debt"] = BaseLinkerDebt,
            };
            // A missing area becomes "" so TryGetValue does not get a null key, and an unknown
            // area prints the help and returns 1. Skip(1) drops the area, so each handler sees its
            // own arguments starting at args[0].
            return jobs.TryGetValue(args.FirstOrDefault() ?? "", out var job) ? job(args.Skip(1).ToArray()) : PrintHelp(1);
        }

        /// <summary>A service's error text becomes the verb's failure.</summary>
        static void Check(string error)
        {
            // Any non-null text, even an empty one, throws with the service's text as the message.
            if (error != null)
                throw new Exception(error);
        }

        static int BaseLinkerStorages(string[] args)
        {
            var storages = new StorageService().GetStorages(out var error);
            Check(error);
            foreach (var storage in storages)
                Console.WriteLine($"{storage.storage_id}  {storage.name}  methods: {string.Join(", ", storage.methods)}");
            Console.WriteLine("config saved: database, " + ConfigLoader.ConfigFilePath);
            return 0;
        }

        static int BaseLinkerCategories(string[] args)
        {
            var service = new CategoriesService();
            string error;
            // Exactly two arguments select add or delete, and delete parses args[1] as the
            // category id; any other shape lists the categories of the default storage.
            if (args.Length == 2 && args[0] == "add")
                Console.WriteLine(service.AddCategory(ConfigCommon.DefaultStorageId, args[1], out error));
            else if (args.Length == 2 && args[0] == "delete")
                service.DeleteCategory(ConfigCommon.DefaultStorageId, int.Parse(args[1]), out error);
            else
                Print(service.GetCategories(ConfigCommon.DefaultStorageId, out error) ?? new Category[0]);
            // All three paths set error through the out argument; a null category list prints as
            // empty before this check.
            Check(error);
            return 0;
        }

        static void PrintProducts(IEnumerable<IProduct> products) =>
            Print(products.Select(p => new { p.Id, p.SKU, p.EAN, p.Name, p.PriceBrutto, p.TaxRate, p.Quantity, p.CategoryId }));

        static int BaseLinkerProducts(string[] args)
        {
            var service = new ProductService();
            string error = null;
            switch (args.FirstOrDefault())
            {
                case "add":
                    // args[1] is the article id and args[2] is parsed as an int and passed after
                    // the name; an unknown article throws before AddProduct is called.
                    var artId = int.Parse(args[1]);
                    var article = service.GetProductFromDB(artId) ?? throw new Exception($"brak artykułu {artId}");
                    var link = new ArticleBaseLinker { ArtId = artId };
                    service.AddProduct(article, ConfigCommon.DefaultStorageId, article.Name, int.Parse(args[2]), link, out error);
                    Check(error);
                    Console.WriteLine($"art_id={link.ArtId}  product_id={link.ProductId}  category_id={link.CategoryId}");
                    return 0;
                case "data":
                    PrintProducts(ProductHelper.GetProducts(args.Skip(1).ToList()) ?? throw new Exception("getProductsData nie powiodło się"));
                    return 0;
                case "prices":
                    // Only links that already have a ProductId are priced. For each article from
                    // the database, its link is found by ArtId; e.g. article 17 linked to product
                    // "950" gives an update for 950 with the article's gross price and tax rate.
                    var links = new ArticleBaseLinkerService().GetArticle_BaseLinkerCommand().Where(l => !string.IsNullOrEmpty(l.ProductId)).ToList();
                    var updates = service.GetProductsFromDB(links.Select(l => l.ArtId).ToList())
                        .Select(p => new ProductUpdatePrice(int.Parse(links.First(l => l.ArtId == p.ArticleId).ProductId), null, p.PriceBrutto, null, p.TaxRate));
                    // The lazy Select runs here through ToArray, so a non-numeric ProductId throws
                    // at this point.
                    var response = service.UpdateProductsPrices(updates.ToArray(), ConfigCommon.DefaultStorageId, out error);
                    Check(error);
                    Console.WriteLine($"counter={response.Counter}  " + string.Join("  ", response.Warnings.Select(w => $"{w.Key}: {w.Value}")));
                    return 0;
                case "delete":
                    var product = ProductHelper.GetProducts(new List<string> { args[1] })?.FirstOrDefault() ?? throw new Exception($"brak produktu {args[1]}");
                    var deleted = service.DeleteProduct(product, out error);
                    Check(error);
                    // The printed value is the result of clearing the deleted product's link.
                    Console.WriteLine($"deleted product_id={deleted.ProductId}, links cleared: {new ArticleBaseLinkerService().ClearArticle_BaseLinkerCommand(deleted)}");
                    return 0;
                default:
                    PrintProducts(service.GetProducts() ?? throw new Exception("getProductsList nie powiodło się"));
                    return 0;
            }
        }

        static int BaseLinkerLinks(string[] args)
        {
            var service = new ArticleBaseLinkerService();
            // A local function, so args[1] is parsed as an int only in the cases that use it;
            // search and sku read args[1] as text.
            int ArtId() => int.Parse(args[1]);
            switch (args.FirstOrDefault())
            {
                case "search":
                    var criteria = new ArticleBaseLinkerSearchCriteria { Name = args[1] };
                    // The page defaults to 0, with 50 rows per page sorted by Name ascending.
                    var page = args.Length > 2 ? int.Parse(args[2]) : 0;
                    Print(service.GetArticle_BaseLinkerPageCommand(criteria, page, 50, new List<SortDescriptor> { new SortDescriptor(SortingDirection.Ascending, "Name") }, CacheType.Object));
                    return 0;
                case "sku":
                    Print(new[] { service.GetSingleArticleBySKU_BaseLinkerCommand(args[1]) }.Where(l => l != null));
                    return 0;
                case "clear":
                    var link = service.GetSingleArticle_BaseLinkerCommand(ArtId()) ?? throw new Exception($"brak powiązania art_id {ArtId()}");
                    Console.WriteLine("cleared: " + service.ClearArticle_BaseLinkerCommand(link));
                    return 0;
                case "delete":
                    Console.WriteLine("deleted: " + service.DeleteArticle_BaseLinkerCommand(ArtId()));
                    return 0;
                case "stock-config":
                    // With a third argument the stock configuration text is saved; otherwise it is
                    // only read.
                    if (args.Length > 2)
                        Console.WriteLine("saved: " + service.SetSingleArticleStockConfig_BaseLinkerCommand(ArtId(), args[2]));
                    else
                        Console.WriteLine(service.GetSingleArticleStockConfig_BaseLinkerCommand(ArtId()));
                    return 0;
                default:
                    Print(service.GetArticle_BaseLinkerCommand());
                    Console.WriteLine("without product: " + service.GetArticle_BaseLinkerCountCommand());
                    return 0;
            }
        }

        static int BaseLinkerStock(string[] args)
        {
            // args[0] is the article code, and a null warehouse breakdown prints as an empty list.
            Console.WriteLine("stock=" + new StocksBaseLinkerService().CalculateArticleStock(args[0], out var warehouses));
            Print((warehouses ?? new List<Warehouse>()).Select(w => new { w.ID, w.StoreType, w.ActualStockQuantity, w.BaseLinkerStockQuantity }));
            return 0;
        }

        static int BaseLinkerPrices(string[] args)
        {
            var service = new ContractorPriceService();
            // args[1] is parsed as the contractor id, and args[0] is the prefix index used both
            // for the contractor's price and for the price details.
            var contractor = new ContractorPriceDBCommands().GetContractorPriceInfo(int.Parse(args[1]));
            Console.WriteLine("price=" + service.GetPrices(new Product { PrefixIndex = args[0] }, contractor));
            Print(new[] { service.GetPriceDetails(args[0]) });
            Print(service.GetProductPrefixRate());
            return 0;
        }
    }
}
