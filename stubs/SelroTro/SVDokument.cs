// Stand-in for the ERP's document functions (SelroTro.MotoDB.SVDokument) that part 002 calls: sale
// documents (dokument_sp), warehouse documents (dokument_mag) and their lines (pozycja) as eNova
// receives them, and the documents of a day to export. An article of kind 'U' is a service.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using GALBEVIA.Enova.Repository.DTOs;

namespace SelroTro.MotoDB
{
    public class SVDokument
    {
        const string SaleDocument = @"select d.doksp_id as DokId, d.numer as Numer, d.rodzaj as Rodzaj, d.filia_id as Filia,
            d.data_wystawienia as DataWystawienia, d.data_sprzedazy as DataTransakcji,
            k.doksp_id as SprzedazDokId, k.numer as SprzedazNumer, d.kontr_id as KontrId
            from dokument_sp d left join dokument_sp k on k.doksp_id = d.doksp_id_pow where d.numer = :docNumber";

        /// <summary>A PZ by its number.</summary>
        public EnovaPZDTO GetEnovaPZ(string docNumber)
        {
            using (var conn = SVDBManager.OpenConnection())
            {
                var (pz, contractorId) = conn.Query<EnovaPZDTO, int?, (EnovaPZDTO, int?)>(@"select dokmag_id as DokId, numer as NumerPz,
                    nr_fakt_dostawcy as NumerDostawcy, filia_id as Filia, data_wystawienia as DataWystawienia,
                    data_operacji as DataTransakcji, kontr_id as KontrId
                    from dokument_mag where numer = :docNumber",
                    (doc, id) => (doc, id), new { docNumber }, splitOn: "KontrId").FirstOrDefault();
                if (pz != null)
                {
                    pz.Kontrahent = Contractor(conn, contractorId);
                    pz.Pozycje = Positions(conn, "dokmag_id", pz.DokId, false);
                }
                return pz;
            }
        }

        /// <summary>A sale document (invoice, receipt or their correction) by its number.</summary>
        public EnovaWarehouseDocumentDTO GetEnovaWarehouseDocumentSp(string docNumber) => SaleDocumentByNumber(docNumber, false);

        /// <summary>A correction of a sale document by its number, with the document it corrects.</summary>
        public EnovaWarehouseDocumentDTO GetEnovaWarehouseCorrectionDocument(string docNumber) => SaleDocumentByNumber(docNumber, true);

        /// <summary>A warehouse document by its number.</summary>
        public EnovaWarehouseDocumentDTO GetEnovaWarehouseDocumentMag(string docNumber)
        {
            using (var conn = SVDBManager.OpenConnection())
                return Document(conn, "dokmag_id", false, @"select d.dokmag_id as DokId, d.numer as Numer, d.rodzaj as Rodzaj, d.filia_id as Filia,
                    d.data_wystawienia as DataWystawienia, d.data_operacji as DataTransakcji, d.nr_fakt_dostawcy as NumerDostawcy,
                    d.nr_magazynu as MagazynZrodlowy, d.nr_magazynu_docelowego as MagazynDocelowy, s.doksp_id as SprzedazDokId,
                    s.numer as SprzedazNumer, d.kontr_id as KontrId
                    from dokument_mag d left join dokument_sp s on s.doksp_id = d.doksp_id where d.numer = :docNumber", docNumber);
        }

        /// <summary>
        /// Number and id of the numbered sale and warehouse documents issued (or, with modificationDate,
        /// last modified) that day; every one when the day is null.
        /// </summary>
        public Dictionary<string, int> GetEnovaWarehouseDocumentsToExport(DateTime? dayDate, bool modificationDate)
        {
            string date = modificationDate ? "data_modyfikacji" : "data_wystawienia";
            using (var conn = SVDBManager.OpenConnection())
                return conn.Query<(string Numer, int Id)>(
                    $@"select numer, doksp_id from dokument_sp where numer is not null and (:dayDate::date is null or date({date}) = :dayDate::date)
                    union all select numer, dokmag_id from dokument_mag where numer is not null and (:dayDate::date is null or date({date}) = :dayDate::date) order by 2",
                    new { dayDate }).ToDictionary(d => d.Numer, d => d.Id);
        }

        /// <summary>The sale prefixes under the warehouse names the export hands eNova in its callback addresses.</summary>
        static readonly Dictionary<string, string> SalePrefixes = new Dictionary<string, string> { ["WzF"] = "FA", ["WzP"] = "PG", ["WzKF"] = "FK", ["WzKP"] = "CS" };

        EnovaWarehouseDocumentDTO SaleDocumentByNumber(string docNumber, bool correction)
        {
            string prefix = docNumber.Split(' ')[0];
            if (SalePrefixes.TryGetValue(prefix, out string salePrefix)) docNumber = salePrefix + docNumber.Substring(prefix.Length);
            using (var conn = SVDBManager.OpenConnection())
                return Document(conn, "doksp_id", correction, SaleDocument + (correction ? " and d.rodzaj in ('K', 'T')" : ""), docNumber);
        }

        /// <summary>The document that the query finds by number (KontrId its last column), with its contractor and lines.</summary>
        static EnovaWarehouseDocumentDTO Document(IDbConnection conn, string idColumn, bool correction, string sql, string docNumber)
        {
            var (document, contractorId) = conn.Query<EnovaWarehouseDocumentDTO, int?, (EnovaWarehouseDocumentDTO, int?)>(sql,
                (doc, id) => (doc, id), new { docNumber }, splitOn: "KontrId").FirstOrDefault();
            if (document != null)
            {
                document.Kontrahent = Contractor(conn, contractorId);
                document.Pozycje = Positions(conn, idColumn, document.DokId, correction);
            }
            return document;
        }

        /// <summary>The contractor of a document, null for a document without one.</summary>
        static EnovaDocumentContractorDTO Contractor(IDbConnection conn, int? contractorId) =>
            contractorId == null ? null : conn.Query<EnovaDocumentContractorDTO>(@"select k.kontr_id as KontrId, f.fiks as KontrahentFiks, k.skrot as KontrahentSkrot,
                k.rodzaj as KontrahentRodzaj from kontrahent k left join kontrahent_fiks f on f.kontr_id = k.kontr_id
                where k.kontr_id = :contractorId", new { contractorId }).FirstOrDefault();

        /// <summary>
        /// The lines of a document (idColumn: doksp_id or dokmag_id): quantity and net value, for a
        /// correction their change against the corrected line (poz_id_pow); VAT worked out per line.
        /// </summary>
        static EnovaPositionDTO[] Positions(IDbConnection conn, string idColumn, int documentId, bool correction) =>
            conn.Query<EnovaPositionDTO>($@"select p.poz_id as PozId, p.art_id as ArtId, p.indeks as ArtKod, p.nazwa as ArtNazwa,
                case when a.rodzaj = 'U' then 1 else 0 end as ArtRodzaj, p.jm as ArtJm, l.ilosc as Ilosc,
                l.netto as WartoscNetto, round(l.netto * v.procent_vat / 100, 2) as WartoscVat,
                l.netto + round(l.netto * v.procent_vat / 100, 2) as WartoscBrutto, p.cena as CenaJednostkowaNetto,
                round(p.cena * v.procent_vat / 100, 2) as VatJednostkowy, p.cena + round(p.cena * v.procent_vat / 100, 2) as CenaJednostkowaBrutto,
                v.stawka as StawkaVat, v.procent_vat as ProcentVat
                from pozycja p join s_stawka_vat v on v.nr_stawki_vat = p.nr_stawki_vat
                left join artykul a on a.art_id = p.art_id
                left join pozycja pp on :correction and pp.poz_id = p.poz_id_pow
                cross join lateral (select p.ilosc - coalesce(pp.ilosc, 0) as ilosc,
                    round(p.ilosc * p.cena - coalesce(pp.ilosc * pp.cena, 0), 2) as netto) l
                where p.{idColumn} = :documentId order by p.lp, p.poz_id", new { documentId, correction }).ToArray();
    }
}
