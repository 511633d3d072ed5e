// Stand-in for the ERP's sale documents service (SelroTro.MotoDB.SVSprzedaz): loads a sale document,
// its seller (branch), buyer and lines from the database, works out its VAT table from the lines
// and stores a document's KSeF XML. A line stands for the position it was copied from or corrects
// (poz_id_pow), else for itself: that is its PozId.
using System.Collections.Generic;
using System.Linq;
using Dapper;
using GALBEVIA.KSeF.Structures;
using SelroTro.ObiektyDanych;
using SelroTro.Ogolne;

namespace SelroTro.MotoDB
{
    public class SVSprzedaz
    {
        public InvoiceData LoadInvoiceDataFromDatabase(int doksp_id)
        {
            using (var conn = SVDBManager.OpenConnection())
            {
                var invoice = conn.Query<InvoiceData>(@"select numer as NumerFa, rodzaj as Rodzaj, data_wystawienia as DataWystawienia,
                        data_sprzedazy as DataSprzedazy, termin_platnosci as TerminPlatnosci, miejsce_wystawienia as MiejsceWystawienia,
                        waluta as SymbolWaluty, kurs as Kurs, skonto as Skonto, sposob_przelicz as SposobPrzelicz,
                        doksp_id_pow::text as IDPowiazanego, nr_ksef as NrKSeF
                    from dokument_sp where doksp_id = :doksp_id", new { doksp_id }).FirstOrDefault();
                if (invoice != null) invoice.RodzajFaktury = InvoiceData.WybierzRodzajFaktury(invoice.Rodzaj == 'K');
                return invoice;
            }
        }

        public Contrahent LoadBranchData(int doksp_id)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<Contrahent>(@"select f.nazwa as Nazwa, f.nip as NIP, f.ulica as Ulica, f.nr_domu as NrDomu,
                        f.miejscowosc as Miejscowosc, f.kod_pocztowy as KodPocztowy, f.email as EMail, f.telefon as Telefon,
                        f.nr_konta as NrKontaBankowego
                    from dokument_sp d join filia f on f.filia_id = d.filia_id where d.doksp_id = :doksp_id", new { doksp_id }).FirstOrDefault();
        }

        public Contrahent LoadContrahentData(int doksp_id)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<Contrahent>(@"select k.nazwa as Nazwa, k.nip as NIP, k.nipx as Nipx,
                        concat_ws(' ', k.ulica, k.nr_domu || coalesce('/' || k.nr_lokalu, '')) as Ulica_Nr, k.ulica as Ulica, k.nr_domu as NrDomu,
                        k.miejscowosc as Miejscowosc, k.kod_pocztowy as KodPocztowy, k.email as EMail, k.telefon as Telefon,
                        k.rodzaj_kraj as RodzajKraj
                    from dokument_sp d join kontrahent k on k.kontr_id = d.kontr_id where d.doksp_id = :doksp_id", new { doksp_id }).FirstOrDefault();
        }

        /// <summary>With correction, a line's before-values are those of the position it corrects.</summary>
        public InvoiceLine[] LoadInvoicePositions(int doksp_id, bool correction)
        {
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<InvoiceLine>(@"select coalesce(p.poz_id_pow, p.poz_id) as PozId, p.poz_id::text as UU_ID,
                        p.poz_id_pow::text as UU_ID_Przed, p.lp::text as NrWiersza, p.indeks as Indeks, p.nazwa as Nazwa,
                        p.jm as JednostkaMiary, p.gtu as GTU, p.ilosc as Ilosc, p.cena as CenaNetto, s.procent_vat as ProcentVat,
                        case when :correction then coalesce(pp.ilosc, 0) else 0 end as IloscPrzed,
                        case when :correction then coalesce(pp.cena, 0) else 0 end as CenaNettoPrzed
                    from pozycja p join s_stawka_vat s on s.nr_stawki_vat = p.nr_stawki_vat
                        left join pozycja pp on pp.poz_id = p.poz_id_pow
                    where p.doksp_id = :doksp_id order by p.lp, p.poz_id", new { doksp_id, correction }).ToArray();
        }

        /// <summary>The document's per-rate table, worked out from its lines (a correction's: after minus before).</summary>
        public Dictionary<decimal, TabelaVat> ZwrocTabeleVat(int doksp_id)
        {
            InvoiceData invoice = LoadInvoiceDataFromDatabase(doksp_id);
            if (invoice == null) return new Dictionary<decimal, TabelaVat>();
            bool korekta = invoice.Rodzaj == 'K';
            var pozycje = new Dictionary<int, CLPozycjaObl>();
            foreach (InvoiceLine line in LoadInvoicePositions(doksp_id, korekta))
                pozycje[line.PozId] = new CLPozycjaObl(line.CenaNetto, line.Ilosc, line.ProcentVat, "INNE",
                    line.CenaNettoPrzed, line.IloscPrzed, invoice.Skonto, false, false);
            var oblicz = new CLObliczenia(pozycje, invoice.Kurs, korekta, (PrzeliczanieDok)invoice.SposobPrzelicz, true);
            oblicz.WykonajObliczenia();
            return oblicz.WartoscDlaStawki_Netto.Keys.ToDictionary(stawka => stawka, stawka => new TabelaVat
            {
                netto_wal = oblicz.WartoscDlaStawki_Netto[stawka],
                vat_wal = oblicz.WartoscDlaStawki_Vat[stawka],
                brutto_wal = oblicz.WartoscDlaStawki_Brutto[stawka],
                netto_pln = oblicz.WartoscDlaStawki_NettoPLN[stawka],
                vat_pln = oblicz.WartoscDlaStawki_VatPLN[stawka],
                brutto_pln = oblicz.WartoscDlaStawki_BruttoPLN[stawka]
            });
        }

        public void SaveXMLInvoice(string numer, string xml)
        {
            using (var conn = SVDBManager.OpenConnection())
                conn.Execute("insert into mbiz.ksef_xml (numer, xml) values (:numer, :xml)", new { numer, xml });
        }
    }
}
