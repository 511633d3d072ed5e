// Stand-in for the ERP's price dictionaries (SelroTro.MotoDB SVCeny, SVKursyWalut, SVMagazyn,
// SVSlowniki): prefix rates, VAT rates, currency rates, the default currency and a branch's main
// warehouse, read from their tables.
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Devart.Data.PostgreSql;

namespace SelroTro.MotoDB
{
    public class SVCeny
    {
        public Dictionary<string, decimal> ZwrocPrzelicznikiPrefiks()
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query("select prefiks, przelicznik from s_prefiks where aktywny = 'T'")
                    .ToDictionary(r => (string)r.prefiks, r => (decimal)r.przelicznik);
        }

        public int[] ZwrocStawkiVATSl()
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<int>("select procent_vat from s_stawka_vat order by nr_stawki_vat").ToArray();
        }

        /// <summary>Export rates (default currency per unit), keyed by currency number.</summary>
        public Dictionary<decimal, decimal> ZwrocKursyExportoweDlaWalutySl(PgSqlConnection connection) =>
            connection.Query("select nr_waluty, kurs_eksportowy from s_waluta").ToDictionary(r => (decimal)(int)r.nr_waluty, r => (decimal)r.kurs_eksportowy);

        /// <summary>Retail rates (default currency per unit), keyed by currency number.</summary>
        public Dictionary<decimal, decimal> ZwrocKursyDetaliczneDlaWalutySl(PgSqlConnection connection) =>
            connection.Query("select nr_waluty, kurs_detaliczny from s_waluta").ToDictionary(r => (decimal)(int)r.nr_waluty, r => (decimal)r.kurs_detaliczny);
    }

    public class SVKursyWalut
    {
        public int ZwrocWaluteDomyslna()
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.ExecuteScalar<int>("select nr_waluty from s_waluta where domyslna = 'T' order by nr_waluty limit 1");
        }
    }

    public class SVMagazyn
    {
        /// <summary>The branch's main warehouse: its lowest warehouse number (0 when it has none).</summary>
        public int ZwrocGlownyMagazynFilii(int filiaId)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.ExecuteScalar<int?>("select min(nr_magazynu) from s_magazyn where filia_id = :filiaId", new { filiaId }) ?? 0;
        }
    }

    public class SVSlowniki
    {
    }
}
