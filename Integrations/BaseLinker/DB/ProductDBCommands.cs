/*
 * Reads articles from artykul as Product objects, joined with their EAN barcode and their VAT
 * percentage. One method loads a single article by art_id. The two public list overloads both call
 * a private query builder that filters either by a list of art_id values or by a list of
 * prefiks_indeks values. Quantity and PriceNetto always come back as 0. SKU is empty unless the
 * lookup is by SKU, in which case it repeats prefiks_indeks.
 */
using SelroTro.MotoDB;
using GALBEVIA.Integrations.BaseLinker.Common.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Dapper;

namespace GALBEVIA.Integrations.BaseLinker.DB
{
    public class ProductDBCommands
    {

        /// <summary>
        /// The default art_id of 0 returns an empty Product without querying, and an unknown id
        /// returns null. Because s_stawka_vat is an inner join, an article whose nr_stawki_vat has
        /// no match in that table is not found either.
        /// </summary>
        public Product GetProductFromDB(int art_id = 0)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("       a.art_id AS ArticleId, ");
            sql.AppendLine("       a.prefiks_indeks AS PrefixIndex, ");
            sql.AppendLine("       a.nazwa AS Name, ");
            sql.AppendLine("       a.Producent AS ManufacturerName, ");
            sql.AppendLine("       ak.kod_kreskowy AS EAN, ");
            sql.AppendLine("       a.opis AS Description, ");
            sql.AppendLine("       a.podstawowa_cena_zbytu AS PriceBrutto, ");
            sql.AppendLine("       a.waga AS Weight, ");
            sql.AppendLine("       '' AS SKU, ");
            sql.AppendLine("       0 AS Quantity, ");
            sql.AppendLine("       0 AS PriceNetto, ");
            sql.AppendLine("       ssv.procent_vat AS TaxRate ");
            sql.AppendLine("FROM artykul a  ");
            // The LEFT JOIN keeps articles that have no EAN, and EAN is then null. An article with
            // several EAN rows yields several rows, and FirstOrDefault keeps only the first.
            sql.AppendLine("     LEFT JOIN artykul_kodkreskowy ak ON a.art_id = ak.art_id AND ak.Typ LIKE 'EAN' ");
            sql.AppendLine("     JOIN s_stawka_vat ssv ON a.nr_stawki_vat = ssv.nr_stawki_vat ");
            sql.AppendLine("WHERE a.art_id = :art_id ");
            if (art_id == 0)
            {
                return new Product();
            }
            var parms = new
            {
                art_id = art_id
            };
            try
            {
                using (IDbConnection dbConnection = SVDBManager.OpenConnection())
                {
                    return dbConnection.Query<Product>(sql.ToString(), parms).FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public List<Product> GetProductsFromDB(List<int> art_ids)
        {
            return GetProductsFromDB(art_ids, null);
        }
        public List<Product> GetProductsFromDB(List<string> SKU)
        {
            return GetProductsFromDB(null, SKU);
        }
        
        /// <summary>
        /// Each public overload passes exactly one list. A null SKU selects filtering by art_id;
        /// any other value selects filtering by prefiks_indeks.
        /// </summary>
        private List<Product> GetProductsFromDB(List<int> art_ids, List<string> SKU)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("a.art_id                AS ArticleId, ");
            sql.AppendLine("a.prefiks_indeks        AS PrefixIndex, ");
            sql.AppendLine("a.nazwa                 AS Name, ");
            sql.AppendLine("a.Producent             AS ManufacturerName, ");
            sql.AppendLine("ak.kod_kreskowy         AS EAN, ");
            sql.AppendLine("a.opis                  AS Description, ");
            sql.AppendLine("a.podstawowa_cena_zbytu AS PriceBrutto, ");
            sql.AppendLine("a.waga                  AS Weight, ");
            if (SKU == null)
            {
                sql.AppendLine("''                      AS SKU, ");
            }
            else
            {
                // In SKU mode each returned product carries the prefiks_indeks it was matched on.
                sql.AppendLine("a.prefiks_indeks        AS SKU, ");
            }

            sql.AppendLine("0                       AS Quantity, ");
            sql.AppendLine("0                       AS PriceNetto, ");
            sql.AppendLine("ssv.procent_vat         AS TaxRate ");
            sql.AppendLine("FROM artykul a ");
            sql.AppendLine("     LEFT JOIN artykul_kodkreskowy ak ON a.art_id = ak.art_id AND ak.Typ LIKE 'EAN' ");
            sql.AppendLine("     JOIN s_stawka_vat ssv ON a.nr_stawki_vat = ssv.nr_stawki_vat ");
            sql.AppendLine("WHERE ");
            if (SKU == null)
            {
                sql.AppendLine("    a.art_id IN :art_id");
            }
            else
            {
                sql.AppendLine("    a.prefiks_indeks IN :skus");
            }
            // The early return for a null or empty list applies only to the art_id path. An empty
            // SKU list still runs the query, and Dapper's empty IN expansion returns no rows.
            if (SKU == null)
            {
                if (art_ids == null || art_ids.Count() == 0)
                {
                    return new List<Product>();
                }
            }

            var parms = new
            {
                art_id = art_ids,
                skus = SKU
            };
            try
            {
                using (IDbConnection dbConnection = SVDBManager.OpenConnection())
                {
                    // As in the single lookup, an article with several EAN rows appears once for
                    // each barcode in this list.
                    return dbConnection.Query<Product>(sql.ToString(), parms).ToList();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
