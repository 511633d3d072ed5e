/*
 * Reads article, prefix and contractor data from the database and turns it into a customer price
 * for one article. GetPrice is the main path: it gathers the default currency, prefix conversion
 * factors and export and retail rates, fetches the article's price fields through GetPriceDetails,
 * and hands both to ArticlePricesGenerator. GetContractorPriceInfo returns a contractor's branch,
 * negative-discount flag and currency, which match the parameters GetPrice takes.
 * GetProductPrefixRate reads prefix factors separately. The methods share no state, and each opens
 * its own connection.
 */
using Devart.Data.PostgreSql;
using SelroTro.MotoDB;
using SelroTro.MotoDB.Sprzedaz;
using SelroTro.MotoDB.Sprzedaz.Contractor;
using SelroTro.MotoDB.Sprzedaz.Exchange;
using SelroTro.MotoDB.Sprzedaz.Exchange.Rates;
using SelroTro.MotoDB.Sprzedaz.Prices.Generators;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using GALBEVIA.Integrations.BaseLinker.Common.Entities.MotoProfil;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using System.Text;

namespace GALBEVIA.Integrations.BaseLinker.DB.Cmd
{
    public class ContractorPriceDBCommands
    {
        /// <summary>
        /// Looks up one article by its exact prefiks_indeks. The column aliases let Dapper fill the
        /// matching ArticlePriceDetails properties. Returns null when no row matches, and the first
        /// row when several do.
        /// </summary>
        public ArticlePriceDetails GetPriceDetails(string prefiksIndeks)
        {
            #region variable
            string query = @"SELECT 
                                art_id AS ArticleId,
                                prefiks AS Prefix,
                                podstawowa_cena_zbytu AS BaseSalesPrice,
                                nr_waluty_zbytu AS BaseSalesCurrencyId,
                                nr_grupy_rabatowej AS DiscountGroupId,
                                cena_bazowa AS BasePrice,
                                --ilosc_sprzedazna ,
                                narzut_cena_bazowa AS BasePriceNegativeDiscountString 
                            FROM artykul where prefiks_indeks = :prefiksIndeks";

            var parms = new
            {
                prefiksIndeks
            };
            #endregion

            try
            {
                using (var connection = SVDBManager.OpenConnection())
                {
                    return connection.Query<ArticlePriceDetails>(query, parms).FirstOrDefault();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Maps each active prefix to its przelicznik and skips factors equal to 1, so a prefix
        /// absent from the result is either inactive or has a factor of exactly 1. If a prefix
        /// appears twice, the later row overwrites the earlier one.
        /// </summary>
        public Dictionary<string, decimal> GetProductPrefixRate()
        {
            Dictionary<string, decimal> rates = new Dictionary<string, decimal>();

            using (PgSqlConnection pgConnection = new SVDBManager().GetConnectionPostG())
            {
                PgSqlCommand command = new PgSqlCommand(@"select prefiks, przelicznik from s_prefiks where aktywny='T' and przelicznik <> 1", pgConnection);

                PgSqlDataReader dr = command.ExecuteReader();

                while (dr.Read())
                {
                    rates[dr.GetString(0)] = dr.GetDecimal(1);
                }

                dr.Close();

                // Returning inside the using block still disposes the connection once the
                // dictionary has been handed back.
                return rates;
            }
        }
        /// <summary>
        /// Computes one article's customer price for a contractor. Lookup tables are gathered
        /// first, then the article row is built, and then RecalculateArticlePrices does the
        /// calculation. Only the CustomerPrice of its result is returned.
        /// </summary>
        public decimal GetPrice(int filia_id, string PrefixIndex, int kontrId, char wyliczanie_ujemnego_rabatu, int nrWaluty)
        {
            SVCeny cenyDB = new SVCeny();
            SVKursyWalut kursyWalutDB = new SVKursyWalut();
            SVMagazyn magazynDB = new SVMagazyn();
            SVSlowniki slownikiDB = new SVSlowniki();
            #region new_variables
            // The same connection reads the export and retail rates and is also passed to the
            // generator, so it has to stay open until RecalculateArticlePrices returns. The using
            // block disposes it afterwards.
            using (PgSqlConnection PgConnection = new SVDBManager().GetConnectionPostG())
            {
                int currencyId = kursyWalutDB.ZwrocWaluteDomyslna();
                Dictionary<string, decimal> przelicznikiPrefiks =
                        cenyDB.ZwrocPrzelicznikiPrefiks();
                int[] stawkiVat = cenyDB.ZwrocStawkiVATSl();
                Dictionary<decimal, decimal> kursyExportowe =
                    cenyDB.ZwrocKursyExportoweDlaWalutySl(PgConnection);
                Dictionary<decimal, decimal> kursyDetaliczne =
                    cenyDB.ZwrocKursyDetaliczneDlaWalutySl(PgConnection);

                ArticlePricesGenerator generator = new ArticlePricesGenerator();

                ExchangeRates exchangeRates = 
                    new ExchangeRates 
                        (new ProductPrefixRates(przelicznikiPrefiks),
                         new ExportExchangeRates(kursyExportowe),
                         new RetailExchangeRates(kursyDetaliczne),
                         currencyId);

                // The generator is given this magazyn id rather than filia_id itself.
                int magazyn_id = magazynDB.ZwrocGlownyMagazynFilii(filia_id);

                #endregion
                // A missing article throws here, naming the prefix index.
                ArticlePriceDetails priceData = GetPriceDetails(PrefixIndex) ?? throw new ArgumentException("Brak artykułu " + PrefixIndex, nameof(PrefixIndex));

                // Copies the fetched details into the constructor form the generator takes. The
                // currency id goes through Convert.ToInt32 because this argument is an int.
                ArticleDataRowMapped articleRow =
                    new ArticleDataRowMapped(priceData.ArticleId,
                        priceData.DiscountGroupId,
                        priceData.Prefix,
                        priceData.BasePrice,
                        Convert.ToInt32(priceData.BaseSalesCurrencyId),
                        priceData.BaseSalesPrice,
                        priceData.BasePriceNegativeDiscountBoolean);

                return generator.RecalculateArticlePrices(
                    kontrId,
                    wyliczanie_ujemnego_rabatu,
                    nrWaluty,
                    magazyn_id,
                    PgConnection,
                    exchangeRates,
                    articleRow).CustomerPrice.Value;
            }
        }

        /// <summary>
        /// Ids of zero or below return null without touching the database. Otherwise QuerySingle
        /// requires exactly one kontrahent row, so an unknown id throws. Any exception is passed to
        /// ZapiszBlad and then rethrown.
        /// </summary>
        public ContractorPriceInfo GetContractorPriceInfo(int ContractorId)
        {
            if (ContractorId <= 0)
            {
                return null;
            }

            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine(" k.kontr_id  AS ContractorId, ");
            sql.AppendLine(" k.filia_id  AS FiliaId, ");
            sql.AppendLine(" k.wyliczanie_ujemnego_rabatu  AS CalculateNegativeDiscount, ");
            sql.AppendLine(" k.nr_waluty  AS CurrencyNumber ");
            sql.AppendLine("FROM kontrahent k ");
            sql.AppendLine("WHERE k.kontr_id = :ContractorId ");

            var parms = new
            {
                ContractorId = ContractorId
            };

            try
            {
                using (IDbConnection dbConnection = SVDBManager.OpenConnection())
                {
                    return dbConnection.QuerySingle<ContractorPriceInfo>(sql.ToString(), parms);
                }
            }
            catch (Exception e)
            {
                SVLog logdB = new SVLog();
                logdB.ZapiszBlad("GetContractorPriceInfo", "Nastąpił wyjątek podczas pobierania danych.", e);
                throw e;
            }
        }
    }
}
