// Stand-in for the ERP's contractor functions (SelroTro.MotoDB.SVKontrahent) that part 002 calls:
// the contractor's eNova number (FIKS) and the contractor as eNova receives it, on the kontrahent
// and kontrahent_fiks tables (the street line put together as the ERP prints it).
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using GALBEVIA.Enova.Repository.DTOs;

namespace SelroTro.MotoDB
{
    public class SVKontrahent
    {
        public void AssignContractorFiks(int contractorId, string fiks)
        {
            using (var conn = SVDBManager.OpenConnection())
                conn.Execute("insert into mbiz.kontrahent_fiks (kontr_id, fiks) values (:contractorId, :fiks) " +
                    "on conflict (kontr_id) do update set fiks = excluded.fiks", new { contractorId, fiks });
        }

        public string GetContractorFiks(int contractorId)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<string>("select fiks from kontrahent_fiks where kontr_id = :contractorId", new { contractorId }).FirstOrDefault();
        }

        /// <summary>The FIKS numbers of the contractors created that day that have one.</summary>
        public List<string> GetContractorsToExport(DateTime dayDate)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<string>("select f.fiks from kontrahent k join kontrahent_fiks f on f.kontr_id = k.kontr_id " +
                    "where date(k.data_utworzenia) = date(:dayDate) order by k.kontr_id", new { dayDate }).ToList();
        }

        public EnovaContractorDTO GetEnovaContractor(string fiks)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<EnovaContractorDTO>(@"select f.fiks as Kod, k.nazwa as Nazwa, k.nip as NIP, k.regon as REGON,
                    k.telefon as KontaktTelefonKomorkowy, k.email as KontaktEmail, k.sposob_zaplaty as SposobZaplaty,
                    k.termin as Termin, k.rodzaj_podmiotu as RodzajPodmiotu, k.forma_prawna as FormaPrawna,
                    k.blokada_sprzedazy as BlokadaSprzedazy, w.symbol as Waluta,
                    concat_ws(' ', k.ulica, k.nr_domu || coalesce('/' || k.nr_lokalu, '')) as AdresUlica,
                    k.kod_pocztowy as AdresKodPocztowy, k.kod_pocztowy_zagr as AdresZagranicznyKodPocztowy,
                    k.poczta as AdresPoczta, k.miejscowosc as AdresMiejscowosc, k.kod_kraju as AdresKodKraju,
                    k.nr_rachunku as NrRachunku
                    from kontrahent k join kontrahent_fiks f on f.kontr_id = k.kontr_id left join s_waluta w on w.nr_waluty = k.nr_waluty
                    where f.fiks = :fiks", new { fiks }).FirstOrDefault();
        }
    }
}
