// Stand-in for the ERP's data objects (SelroTro.ObiektyDanych) that the order, document and debt
// services use: articles, sale documents, payment methods, settlements and payments, online
// suppliers, read from and written to the ERP's tables.
using System;
using System.Data;
using System.Linq;
using Dapper;
using SelroTro.MotoDB;

namespace SelroTro.ObiektyDanych
{
    /// <summary>An article from its '|'-separated row (ZWArtykul): prefix, index, ...</summary>
    public class CLArtykul
    {
        public string Prefiks { get; }
        public string Indeks { get; }

        public CLArtykul(string[] pola)
        {
            Prefiks = pola[0];
            Indeks = pola[1];
        }
    }

    public class CLDostawcaOnLine
    {
        public string NrFiks { get; }
        public string NrMotonet { get; }

        public CLDostawcaOnLine(DataRow row)
        {
            NrFiks = row["nr_fiks"].ToString();
            NrMotonet = row["nr_motonet"].ToString();
        }
    }

    public class CLSposobPlatnosci
    {
        public CLSposobPlatnosci(DataRow row)
        {
        }
    }

    /// <summary>A sale document: kind "F" invoice or "G" receipt, its number and date of issue.</summary>
    public class CLDokumentSp
    {
        public int DokspId { get; set; }
        public string Rodzaj { get; set; }
        public string Numer { get; set; }
        public DateTime DataWystawienia { get; set; }

        public static CLDokumentSp ZwrocDokumentSp(int dokspId)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.QuerySingle<CLDokumentSp>(
                    "select doksp_id as DokspId, rodzaj as Rodzaj, numer as Numer, data_wystawienia as DataWystawienia from dokument_sp where doksp_id = :dokspId",
                    new { dokspId });
        }
    }

    public class CLRozliczenia
    {
        /// <summary>"T" when the debt of the sale document with this number is settled, "N" when not, "" when it has none.</summary>
        public static string SprawdzCzySplacone(string numerDokumentu)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<string>(
                    "select w.splacone from wierzytelnosc w join dokument_sp d on d.doksp_id = w.doksp_id where d.numer = :numerDokumentu",
                    new { numerDokumentu }).FirstOrDefault() ?? "";
        }
    }

    /// <summary>A payment of an amount (kind, date) towards a debt.</summary>
    public class CLSplata
    {
        readonly decimal kwota;
        readonly char rodzaj;
        readonly DateTime data;

        public CLSplata(decimal kwota, char rodzaj, DateTime data)
        {
            this.kwota = kwota;
            this.rodzaj = rodzaj;
            this.data = data;
        }

        /// <summary>Stores the payment at the exchange rate, adds it to what was paid and, when settled, closes the debt.</summary>
        public void ZapiszSplate(int wierzId, decimal kurs, bool rozliczona, int nrSposobuPlatnosci)
        {
            using (var conn = SVDBManager.OpenConnection())
            using (var tx = conn.BeginTransaction())
            {
                var p = new { wierzId, kwota, kurs, rodzaj = rodzaj.ToString(), data, nrSposobuPlatnosci, rozliczona };
                conn.Execute(@"insert into mbiz.splata (wierz_id, kwota, kurs, rodzaj, data, nr_sposobu_platnosci)
                               values (:wierzId, :kwota, :kurs, :rodzaj, :data, :nrSposobuPlatnosci)", p, tx);
                conn.Execute(@"update mbiz.wierzytelnosc set zaplacono = zaplacono + :kwota * :kurs,
                               splacone = case when :rozliczona then 'T' else splacone end,
                               data_splaty = case when :rozliczona then :data::date else data_splaty end
                               where wierz_id = :wierzId", p, tx);
                tx.Commit();
            }
        }
    }
}
