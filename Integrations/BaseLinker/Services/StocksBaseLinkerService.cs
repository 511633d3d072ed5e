/*
 * Works out the single stock figure to publish for an article. CalculateArticleStock picks either
 * a stored per-article configuration or the shared one, which is loaded once per instance. It
 * keeps the warehouses marked Calculate, fetches their stock for the three store types in parallel
 * tasks, clamps each warehouse to its own limits and sums the result. The sum then passes through
 * the global fixed, minimum and maximum rules. The three private fields carry the chosen
 * configuration from that selection step into ApplyGlobalWarehouseRulesToStock, so the selection
 * must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using GALBEVIA.Integrations.BaseLinker.Common.Interface;
using GALBEVIA.Integrations.BaseLinker.Services.Config;
using System.Threading.Tasks;
using SelroTro.Zwrotnica;
using SelroTro.ObiektyDanych;

namespace GALBEVIA.Integrations.BaseLinker.Services
{
    public class StocksBaseLinkerService : IBaseLinker_Warehouses
    {

        /// <summary>
        /// Created lazily and loaded from the database at most once per service instance; later
        /// calls on the same instance reuse it.
        /// </summary>
        private WarehouseConfigMonoState    whConfigMonoState       { get; set; }
        /// <summary>
        /// Replaced on each call for an article with a stored JSON configuration; otherwise it
        /// keeps its earlier value.
        /// </summary>
        private WarehouseConfigInstance     whConfigInstance        { get; set; }
        /// <summary>
        /// Tells the global rules which configuration applies. It is set on every path that reaches
        /// the stock sum.
        /// </summary>
        private bool                        _instanceConfigInUse    { get; set; }

        public IEnumerable<Warehouse> GetAlternativeProvidersWarehouses()
        {
            var ws = new ZWIntegrations();
            return ws.GetAlternativeProvidersWarehouses();
        }


        public IEnumerable<Warehouse> GetLocalWarehouses()
        {
            var ws = new ZWIntegrations();
            return ws.GetLocalWarehouses();
        }

        public IEnumerable<Warehouse> GetMotoProfilWarehouses()
        {
            var ws = new ZWIntegrations();
            return ws.GetMotoProfilWarehouses();    
        }

        /// <summary>
        /// The returned dictionary is read by warehouse ID in ApplyWarehouseRulesToStock.
        /// </summary>
        public Dictionary<string,int> GetStocks(List<Warehouse> warehouses, string article_id, StoreType storeType)
        {
            var ws = new ZWIntegrations();
            return ws.GetStocks(warehouses.ToList(), article_id, storeType);
        }

        /// <summary>
        /// Zwraca listę magazynów powiązanych z danym artykułem NA POTRZEBY SYNC W BL
        /// </summary>
        public List<Warehouse> GetArticleWarehousesWithStock(List<Warehouse> warehouses, string articleId)
        {
            // Each store type is queried with only its own warehouses; warehouses of any other
            // StoreType take part in no query. The input list itself is what is returned.
            var ws = new ZWIntegrations();

            ws.GetStocks(warehouses.Where(wh => wh.StoreType == StoreType.MotoProfil).ToList(),
                         articleId, StoreType.MotoProfil);


            ws.GetStocks(warehouses.Where(wh => wh.StoreType == StoreType.AlternativeProvider).ToList(),
                         articleId, StoreType.AlternativeProvider);



            ws.GetStocks(warehouses.Where(wh => wh.StoreType == StoreType.Local).ToList(),
                         articleId, StoreType.Local);


            return warehouses;
        }

        

        /// <summary>
        /// Convenience overload that drops the list of contributing warehouses.
        /// </summary>
        public string CalculateArticleStock(string id)
        {
            List<Warehouse> warehousesRelated;
            return CalculateArticleStock(id , out warehousesRelated);
        }

        /// <summary>
        /// An article-specific configuration, when stored, takes precedence over the shared one. A
        /// non-numeric id has no configuration of its own, so the shared one applies.
        /// </summary>
        public string CalculateArticleStock(string id, out List<Warehouse> warehousesRelated)
        {
            List<Warehouse> warehousesSettings = new List<Warehouse>();
            int artId;

            warehousesRelated = null;
            var service = new ArticleBaseLinkerService();

            {
                // An empty stored configuration string also falls back to the shared
                // configuration.
                string whConfig = int.TryParse(id, out artId) ? service.GetSingleArticleStockConfig_BaseLinkerCommand(artId) : null;

                if (!string.IsNullOrEmpty(whConfig))
                {
                    this.whConfigInstance = (new WarehouseConfigInstance()).FromJson(whConfig);
                    // Only the list is copied; the Warehouse objects are the ones held by the
                    // configuration, so the quantities written later land on those objects.
                    warehousesSettings = new List<Warehouse>(this.whConfigInstance.WarehousesSettings);
                    _instanceConfigInUse = true;
                }
                else
                {
                    if (this.whConfigMonoState == null)
                        this.whConfigMonoState = new WarehouseConfigMonoState(true, false);

                    // ConfigLoaded is set only after LoadFromDb returns, so a load that throws is
                    // tried again on the next call.
                    if (!whConfigMonoState.ConfigLoaded)
                    {
                        whConfigMonoState.LoadFromDb();
                        whConfigMonoState.ConfigLoaded = true;
                    }

                    // When fixed stock is in force, FixedStock is returned before any stock query
                    // runs, and warehousesRelated stays null.
                    if (!whConfigMonoState.IgnoreFixedStock)
                        return whConfigMonoState.FixedStock.ToString();

                    warehousesSettings = new List<Warehouse>(whConfigMonoState.WarehousesSettings);
                    _instanceConfigInUse = false;
                }
            }

            // The three store types are queried at the same time. Each task works on its own
            // subset of warehouses, so no Warehouse object is written by two tasks.
            var mpwh = Task.Factory.StartNew<IEnumerable<Warehouse>>(() =>
           {
               var mp = GetWarehouses(warehousesSettings, StoreType.MotoProfil);
               var stocks = new StocksBaseLinkerService().GetStocks(mp, id, StoreType.MotoProfil);

               return ApplyWarehouseRulesToStock(mp, stocks);
           });

            var apwh = Task.Factory.StartNew<IEnumerable<Warehouse>>(() =>
           {
               var ap = GetWarehouses(warehousesSettings, StoreType.AlternativeProvider);
               var stocks = new StocksBaseLinkerService().GetStocks(ap, id, StoreType.AlternativeProvider);
               return ApplyWarehouseRulesToStock(ap, stocks);
           });

            var lowh = Task.Factory.StartNew<IEnumerable<Warehouse>>(() =>
            {
                var lo = GetWarehouses(warehousesSettings, StoreType.Local);
                var stocks = new StocksBaseLinkerService().GetStocks(lo, id, StoreType.Local);

                return ApplyWarehouseRulesToStock(lo, stocks);
            });

            var tasks = new[] { mpwh, apwh, lowh };
            // Blocks until all three tasks finish; an exception in any task surfaces from WaitAll
            // as an AggregateException.
            Task.WaitAll(tasks);

            var result = new List<Warehouse>(tasks.SelectMany(t => t.Result));

            // Runs over the configuration's warehouses, which include the objects in result, so
            // negative quantities become zero before the sum. Example: quantities 5, -3 and 2 sum
            // to 7.
            foreach (var wh in warehousesSettings)
            {

                if (wh.BaseLinkerStockQuantity < 0)
                    wh.BaseLinkerStockQuantity = 0;

                if (wh.ActualStockQuantity < 0)
                    wh.ActualStockQuantity = 0;
            }

            var sumOfStocks = result.Sum(actualStock => actualStock.BaseLinkerStockQuantity);

            warehousesRelated = result;
            return ApplyGlobalWarehouseRulesToStock(sumOfStocks).ToString();

        }

        private IEnumerable<Warehouse> ApplyWarehouseRulesToStock(IEnumerable<Warehouse> warehouses, Dictionary<string, int> stocks)
        {
            Parallel.ForEach(warehouses, (warehouse) =>
            {
                // Dictionary keys are unique, so at most one entry matches; a warehouse missing
                // from the dictionary gets 0.
                warehouse.ActualStockQuantity = stocks.Sum(wh => wh.Key == warehouse.ID ? wh.Value : 0);
                warehouse.BaseLinkerStockQuantity = warehouse.ActualStockQuantity;

                // The minimum is checked before the maximum, so if MinimumStock exceeds
                // MaximumStock the maximum wins. Example: actual 3 with minimum 5 publishes 5;
                // actual 120 with maximum 100 publishes 100.
                if (warehouse.ActualStockQuantity < warehouse.MinimumStock && !warehouse.IgnoreMinimumStock)
                    warehouse.BaseLinkerStockQuantity = warehouse.MinimumStock;

                if (warehouse.ActualStockQuantity > warehouse.MaximumStock && !warehouse.IgnoreMaximumStock)
                    warehouse.BaseLinkerStockQuantity = warehouse.MaximumStock;
            });

            return warehouses;
        }

        private int ApplyGlobalWarehouseRulesToStock(int sumOfStocks)
        {
            // Rules apply in the order fixed, minimum, maximum, using whichever configuration was
            // selected. Example: a sum of 7 with a minimum of 10 returns 10, while fixed stock in
            // force returns FixedStock whatever the sum.
            if (_instanceConfigInUse)
            {
                if (!whConfigInstance.IgnoreFixedStock)
                    return whConfigInstance.FixedStock;

                if (sumOfStocks < whConfigInstance.MinimumStock && !whConfigInstance.IgnoreMinimumStock)
                    sumOfStocks = whConfigInstance.MinimumStock;

                if (sumOfStocks > whConfigInstance.MaximumStock && !whConfigInstance.IgnoreMaximumStock)
                    sumOfStocks = whConfigInstance.MaximumStock;

                return sumOfStocks;
            }

            if (!whConfigMonoState.IgnoreFixedStock)
                return whConfigMonoState.FixedStock;

            if (sumOfStocks < whConfigMonoState.MinimumStock && !whConfigMonoState.IgnoreMinimumStock)
                sumOfStocks = whConfigMonoState.MinimumStock;

            if (sumOfStocks > whConfigMonoState.MaximumStock && !whConfigMonoState.IgnoreMaximumStock)
                sumOfStocks = whConfigMonoState.MaximumStock;

            return sumOfStocks;
        }

        private List<Warehouse> GetWarehouses(List<Warehouse> warehousesSettings, StoreType storeType)
        {
            // Null or empty settings give an empty list; otherwise only warehouses marked
            // Calculate and of the requested type are kept.
            if (warehousesSettings == null || warehousesSettings.Count() < 1)
            {
                return new List<Warehouse>();
            }

            return new List<Warehouse>(warehousesSettings.Where(wh => wh.Calculate && wh.StoreType == storeType));
        }
    }
}
