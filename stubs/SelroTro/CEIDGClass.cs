// Stand-in for the ERP's client of the business register (SelroTro.ObiektyDanych.CEIDGClass, Firma):
// the register is an outside server, so this answers from the contractor data in the database. It
// knows domestic contractors only; an active one is "AKTYWNY", any other "WYKRESLONY".
using System.Linq;
using Dapper;
using SelroTro.MotoDB;

namespace SelroTro.ObiektyDanych
{
    public class CEIDGClass
    {
        public Firma GetCompany(string nip)
        {
            using (var conn = SVDBManager.OpenConnection())
            {
                var row = conn.Query(@"select nazwa, nip, aktywny, ulica, nr_domu, nr_lokalu, kod_pocztowy, miejscowosc
                    from kontrahent where rodzaj_kraj = 'K' and regexp_replace(nip, '\D', '', 'g') = regexp_replace(:nip, '\D', '', 'g')
                    order by kontr_id limit 1", new { nip = nip ?? "" }).FirstOrDefault();
                if (row == null) return null;
                return new Firma
                {
                    nazwa = row.nazwa,
                    status = row.aktywny ? "AKTYWNY" : "WYKRESLONY",
                    wlasciciel = new Firma.Wlasciciel { nip = row.nip },
                    adresDzialalnosci = new Firma.Adres { ulica = row.ulica, budynek = row.nr_domu, lokal = row.nr_lokalu, kod = row.kod_pocztowy, miasto = row.miejscowosc }
                };
            }
        }
    }

    /// <summary>A company as the register describes it.</summary>
    public class Firma
    {
        public string nazwa;
        public string status;
        public Adres adresDzialalnosci;
        public Wlasciciel wlasciciel;

        public class Adres { public string ulica, budynek, lokal, kod, miasto; }

        public class Wlasciciel { public string nip; }
    }
}
