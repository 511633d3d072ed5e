// Stand-in for the ERP's gateway (SelroTro.Zwrotnica.ZWInne), the part the bonus settlements use:
// the HTML document of a settlement, stored in dokument_html where the documents' HTML is read.
using System.Net;
using Dapper;
using SelroTro.MotoDB;

namespace SelroTro.Zwrotnica
{
    public partial class ZWInne
    {
        public enum Params
        {
            BONUS_INVOICE
        }

        public void CreateHTMLDocumentAndSaveToDB(int documentId, Params documentType)
        {
            using (var connection = SVDBManager.OpenConnection())
            {
                var d = connection.QuerySingle(@"select f.nazwa_faktury, k.nazwa, f.rabat_okres_poczatkowy, f.rabat_okres_koncowy, f.wartosc_netto, f.vat,
                        (select string_agg(s.numer, ', ') from faktura_bonusowa_faktura b join dokument_sp s on s.doksp_id = b.doksp_id
                         where b.faktura_bonusowa_id = f.faktura_bonusowa_id) as faktury
                    from faktura_bonusowa f join prog_bonusowy p on p.prog_id = f.prog_id join kontrahent k on k.kontr_id = p.kontr_id
                    where f.faktura_bonusowa_id = :documentId", new { documentId });
                string E(object value) => WebUtility.HtmlEncode(value?.ToString());
                var html = $"<html><body><h1>{E(d.nazwa_faktury)}</h1><p>Kontrahent: {E(d.nazwa)}</p>" +
                    $"<p>Okres: {d.rabat_okres_poczatkowy:yyyy-MM-dd} - {d.rabat_okres_koncowy:yyyy-MM-dd}</p>" +
                    $"<p>Netto: {E(d.wartosc_netto)}, VAT: {E(d.vat)}%</p><p>Faktury: {E(d.faktury)}</p></body></html>";
                connection.Execute(@"insert into mbiz.dokument_html (doksp_id, html) values (:documentId, :html)
                    on conflict (doksp_id) do update set html = excluded.html", new { documentId, html });
            }
        }
    }
}
