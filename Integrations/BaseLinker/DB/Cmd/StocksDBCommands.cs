/*
 * Reads warehouse lists and per-article stock levels, and returns the stocks as a JSON object
 * keyed by warehouse ID. Local warehouses come from s_magazyn, while the MotoProfil ones are a
 * fixed list of three. GetStocks narrows the given warehouse settings to those of the requested
 * type that are marked Calculate, then picks a helper by store type; each helper returns a
 * warehouse ID to quantity map. Failures inside the helpers' try blocks are logged through _log
 * and give an empty or partly filled map instead of an exception.
 */
using SelroTro.MotoDB;
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Enums;
using GALBEVIA.Integrations.BaseLinker.Common.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Dapper;

namespace GALBEVIA.Integrations.BaseLinker.DB.Cmd
{
    public class StocksDBCommands : IBaseLinker_Warehouses
    {
        //pole do klasy globalnej logowania 
        private SelroTro.MotoDB.SVLog _log;

        //czy wskazany instance configu jest w uzyciu
        private bool _instanceConfigInUse = false;

        //konstruktor
        public StocksDBCommands()
        {
            // Logger used by the catch blocks of the stock helpers.
            _log = new SVLog();
        }

        /// <summary>
        /// Only warehouses that are active and flagged for online sale are listed; StoreType is the
        /// constant '1' for every row rather than a column value.
        /// </summary>
        public IEnumerable<Warehouse> GetLocalWarehouses()
        {
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.AppendLine("SELECT ");
            sbQuery.AppendLine("    nr_magazynu as ID,");
            sbQuery.AppendLine("    nazwa as StoreName,");
            sbQuery.AppendLine("    opis as StoreDescription,");
            sbQuery.AppendLine("    '1' as StoreType");

            sbQuery.AppendLine("FROM s_magazyn");
            sbQuery.AppendLine("WHERE aktywny = 'T' AND do_sprzedazy_online ='T'");

            using (IDbConnection connection = SVDBManager.OpenConnection())
            {
                // Dapper buffers results by default, so the list is already read when the
                // connection is disposed.
                return connection.Query<Warehouse>(sbQuery.ToString());
            }
        }

        /// <summary>
        /// These IDs later become column suffixes in GetMotoProfilStocks, e.g. CHORZOW is read from
        /// stan_magazyn_chorzow.
        /// </summary>
        public IEnumerable<Warehouse> GetMotoProfilWarehouses()
        {
            //MotoProfil prezentuje tylko swoje trzy sklepy - CHORZÓW, WARSZAWA i ŚWIEBODZIN.
         
            return new List<Warehouse>
            {
                new Warehouse { ID = "CHORZOW", StoreName = "CHORZOW", StoreType = StoreType.MotoProfil, StoreDescription = ""},
                new Warehouse { ID = "WARSZAWA", StoreName = "WARSZAWA", StoreType = StoreType.MotoProfil, StoreDescription=""},
                new Warehouse { ID = "SWIEBODZIN", StoreName = "SWIEBODZIN", StoreType = StoreType.MotoProfil, StoreDescription=""}
            };
        }

        public IEnumerable<Warehouse> GetAlternativeProvidersWarehouses()
        {
            return new List<Warehouse>();
        }

        /// <summary>
        /// The result is a JSON object such as {"1":5,"3":0}; a store type with no branch below
        /// gives "{}".
        /// </summary>
        public string GetStocks(List<Warehouse> warehouses, string article_id , StoreType storeType)
        {
            Dictionary<string, int> stocks = new Dictionary<string, int>();

            // Sprawdź czy mamy uwzględnić tylko te magazyny, które są takiego typu jak wskazany i są liczone
            if (warehouses.Any(wh => wh.StoreType != storeType || !wh.Calculate))
            {
                warehouses = GetWarehouses(warehouses, storeType).ToList();
            }

            if (storeType == StoreType.Local)
            {
                stocks = GetLocalStocks(warehouses, article_id);
            }
            else if (storeType == StoreType.MotoProfil)
            {
                stocks = GetMotoProfilStocks(warehouses, article_id);
            }
            else if (storeType == StoreType.AlternativeProvider)
            {
                stocks = GetAlternativeProvidersStocks(warehouses, article_id);
            }


            return JsonConvert.SerializeObject(stocks);
        }

        // Pobierz z ustawień wskazane magazyny
   
        private List<Warehouse> GetWarehouses(List<Warehouse> warehousesSettings, StoreType storeType)
        {

            if (warehousesSettings == null || warehousesSettings.Count() < 1)
            {
                return new List<Warehouse>();
            }

            // Returns a new list, so the caller's settings list is not modified.
            return new List<Warehouse>(warehousesSettings.Where(wh => wh.Calculate && wh.StoreType == storeType));

        }

        /// <summary>
        /// Available quantity is stan_calkowity minus stan_wz minus stan_rezerwacji, e.g. 10 − 2 −
        /// 3 = 5.
        /// </summary>
        private Dictionary<string, int> GetLocalStocks(IEnumerable<Warehouse> warehouses,string article_id)
        {
            if (warehouses == null || warehouses.Count() == 0)
            {
                return new Dictionary<string, int>();
            }

            StringBuilder sbQuery = new StringBuilder();
            sbQuery.AppendLine("SELECT");
            sbQuery.AppendLine(" nr_magazynu,");
            sbQuery.AppendLine(" stan_calkowity - stan_wz - stan_rezerwacji as stan");
            sbQuery.AppendLine("FROM magazyn ");
            sbQuery.AppendLine("WHERE art_id = :article_id ");
            sbQuery.AppendLine("  AND nr_magazynu IN :magazines");

            // This conversion is outside the try, so a non-numeric warehouse ID throws to the
            // caller instead of being logged.
            List<int> warehouseIds = warehouses.Select(whl => Convert.ToInt32(whl.ID)).ToList();
            
            
            using (IDbConnection connection = SVDBManager.OpenConnection())
            {
                try
                {
                    // Keys are warehouse numbers turned into strings; a non-numeric article_id or
                    // a duplicate nr_magazynu throws here and is logged below.
                    return connection.Query(sbQuery.ToString(), new { article_id = int.Parse(article_id), magazines = warehouseIds }).ToDictionary(stock => (string)stock.nr_magazynu.ToString(), stock => (int)stock.stan);
                }
                catch (Exception E)
                {
                    this._log.ZapiszBlad(nameof(this.GetLocalStocks), $"{E.Message}, Sprawdź konfigurację stanów magazynowych BaseLinker-a", E);
                }
            }
            // Reached only after a logged failure.
            return new Dictionary<string, int>();
        }




        /// <summary>
        /// Builds one query that reads a stan_magazyn_&lt;id&gt; column per requested warehouse
        /// from the article's single artykul_motoprofil row.
        /// </summary>
        private Dictionary<string, int> GetMotoProfilStocks(IEnumerable<Warehouse> warehouses,string article_id)
        {
            Dictionary<string,int> stocks = new Dictionary<string,int> ();
            
            //jeżeli nie zażyczymy stocków z MP to zwróc pustą listę
            if (warehouses == null || warehouses.Count() == 0)
            {
                return stocks;
            }

            using (IDbConnection connection = SVDBManager.OpenConnection())
            {
                try
                {
                    string query = "SELECT ";
                    warehouses.ToList().ForEach(wh =>
                    {
                        // The ID is concatenated into the SQL, so only letters, digits and
                        // underscores pass; a bad ID throws, is caught below, and the result stays
                        // empty.
                        if (!Regex.IsMatch(wh.ID, "^[A-Za-z0-9_]+$"))
                        {
                            throw new ArgumentException("Niepoprawny identyfikator magazynu: " + wh.ID);
                        }
                        query += "stan_magazyn_" + wh.ID.ToLower() + ", ";
                    });

                    // Drops the trailing ", ", e.g. CHORZOW and WARSZAWA give "SELECT
                    // stan_magazyn_chorzow, stan_magazyn_warszawa".
                    query = query.Remove(query.Length - 2);

                    StringBuilder sbQuery = new StringBuilder(query);
                    sbQuery.AppendLine(" FROM artykul_motoprofil am where am.art_id = :article_id");
                    
                    // Dapper's dynamic rows implement IDictionary<string, object>; no row gives
                    // null, more than one row throws and is logged.
                    var queryResult = connection.Query(sbQuery.ToString(), new { article_id = int.Parse(article_id) }).SingleOrDefault() as IDictionary<string, object>;
                   
                    if (queryResult == null)
                        return stocks;

                    foreach (var wh in warehouses)
                    {
                        var storeName = wh.ID;
                        // The unboxing cast succeeds only when the column value is boxed as an
                        // int; a failure here keeps the entries added before it.
                        var stockValue = (int)queryResult["stan_magazyn_" + storeName.ToLower()];
                        // The key keeps the ID's original casing; a duplicate ID makes Add throw.
                        stocks.Add(storeName, stockValue);
                    }
                   
                }
                catch (Exception E)
                {
                    this._log.ZapiszBlad(nameof(this.GetMotoProfilStocks), $"{E.Message}, Sprawdź konfigurację stanów magazynowych BaseLinker-a", E);
                }
            }
            return stocks;
        }

        private Dictionary<string, int> GetAlternativeProvidersStocks(IEnumerable<Warehouse> warehousesAltProvider, string id)
        {
            return new Dictionary<string, int>();
        }

    }
}
