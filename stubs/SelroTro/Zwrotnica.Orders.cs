// Stand-in for the ERP's gateway classes (SelroTro.Zwrotnica: ZWArtykul, ZWKontrahent, ZWZamowienie,
// ZWDokument, ZWWierzytelnosc, and the branch and ordering members of ZWInne) that the BaseLinker order, document and debt
// services call: plain reads and writes on the ERP's tables.
using System;
using System.Data;
using System.Linq;
using Dapper;
using SelroTro.MotoDB;

namespace SelroTro.Zwrotnica
{
    public class ZWArtykul
    {
        const string Wiersz = @"select concat_ws('|', coalesce(prefiks, ''), substr(prefiks_indeks, length(coalesce(prefiks, '')) + 1), coalesce(nazwa, ''), coalesce(prefiks_indeks, ''),
                                       coalesce(podstawowa_cena_zbytu::text, ''), '', '', '', art_id::text) from artykul";

        /// <summary>One row per code, in the order given: "prefix|index|name|code|price|||||id" (5–7 left empty), "-2|-2" for a code with no article.</summary>
        public string[] ZwrocDaneArtykulu(string[] prefiksyIndeksy)
        {
            using (var conn = SVDBManager.OpenConnection())
                return prefiksyIndeksy.Select(kod => conn.Query<string>(Wiersz + " where prefiks_indeks = :kod order by art_id", new { kod }).FirstOrDefault() ?? "-2|-2").ToArray();
        }

        /// <summary>The article's row as ZwrocDaneArtykulu gives it; the branch, warehouse and option arguments do not change it here.</summary>
        public string ZwrocArtykul(int artId, int filiaId, int magId, bool aktywne, int ilosc, bool zCena)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.QuerySingle<string>(Wiersz + " where art_id = :artId", new { artId });
        }
    }

    public class ZWKontrahent
    {
        public DataTable ZaladujKontrahenta(int kontrId) => Table("select * from kontrahent where kontr_id = :kontrId", new { kontrId });

        public DataTable ZaladujSlownikSposobPlatnosci() => Table("select * from s_sposob_platnosci order by nr_sposobu_platnosci", null);

        internal static DataTable Table(string sql, object param)
        {
            var table = new DataTable();
            using (var conn = SVDBManager.OpenConnection())
            using (var reader = conn.ExecuteReader(sql, param))
                table.Load(reader);
            return table;
        }
    }

    public class ZWZamowienie
    {
        /// <summary>The online suppliers of the branch.</summary>
        public DataTable ZwrocDostawceMPF(int filiaId) => ZWKontrahent.Table("select * from dostawca_online where filia_id = :filiaId order by id", new { filiaId });
    }

    public partial class ZWInne
    {
        /// <summary>Whether pending BaseLinker reservations are ordered automatically (parameter AutomatyczneZamawianieBL = 'T').</summary>
        public bool SprawdzAutomatyczneZamawianieBL()
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<string>("select wartosc from parametr where nazwa = 'AutomatyczneZamawianieBL'").FirstOrDefault() == "T";
        }

        public bool CzyFiliaJestNadrzedna(int filiaId)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<bool>("select nadrzedna from filia where filia_id = :filiaId", new { filiaId }).FirstOrDefault();
        }
    }

    public class ZWDokument
    {
        /// <summary>The id of the sale document with this number and its payment method number.</summary>
        public int[] PobierzIdDokumentuSprzedazyOrazNrSposobuPlatnosciPoNazwie(string numer)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query("select doksp_id, coalesce(nr_sposobu_platnosci, 0) as nr from dokument_sp where numer = :numer order by doksp_id desc", new { numer })
                    .Select(r => new[] { (int)r.doksp_id, (int)r.nr }).FirstOrDefault();
        }

        public void EdytujSposobPlatnosciWDokumentSp(int dokspId, int nrSposobuPlatnosci)
        {
            using (var conn = SVDBManager.OpenConnection())
                conn.Execute("update mbiz.dokument_sp set nr_sposobu_platnosci = :nrSposobuPlatnosci where doksp_id = :dokspId", new { dokspId, nrSposobuPlatnosci });
        }
    }

    public class ZWWierzytelnosc
    {
        /// <summary>"deadline|payment date|T/N|paid value|value" of the sale document's debt, in the current culture; "||||" when it has none.</summary>
        public string ZwrocInformacjeRozliczenie(int dokspId)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query("select termin, data_splaty, splacone, zaplacono, wartosc from wierzytelnosc where doksp_id = :dokspId order by wierz_id", new { dokspId })
                    .Select(w => string.Join("|", w.termin?.ToString(), w.data_splaty?.ToString(), w.splacone, w.zaplacono.ToString(), w.wartosc.ToString()))
                    .FirstOrDefault() ?? "||||";
        }

        public int ZwrocWierzIdDlaDokumentu(string numer)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<int>("select w.wierz_id from wierzytelnosc w join dokument_sp d on d.doksp_id = w.doksp_id where d.numer = :numer order by w.wierz_id", new { numer }).FirstOrDefault();
        }
    }
}
