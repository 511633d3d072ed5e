/*
 * Declares the ERP-side shape of an invoice correction and its lines. The header has Netto and Vat
 * only; EnovaInvoiceCorrection adds Brutto, the …Pln totals and a VAT table, and types
 * KontrahentRodzaj as an enum instead of an int.
 */
using System;

namespace GALBEVIA.Enova.Repository.DTOs
{
    /// <summary>
    /// One correction document with its rate Kurs, its payment terms, and its contractor given as
    /// FIKS, short name and kind number.
    /// </summary>
    public class EnovaInvoiceCorrectionDTO
    {
        public int DokId { get; set; }
        public string Numer { get; set; }
        public string SposobPlatnosci { get; set; }
        public string Waluta { get; set; }
        public string KontrahentFiks { get; set; }
        public string KontrSkrot { get; set; }
        public int KontrahentRodzaj { get; set; }
        public DateTime DataTransakcji { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime TerminPlatnosci { get; set; }
        public decimal Kurs { get; set; }
        public decimal Netto { get; set; }
        public decimal Vat { get; set; }
        public CorrectionPositionDTO[] Pozycje { get; set; }
    }

    /// <summary>A correction line: its values after the correction and before it (…Przed).</summary>
    public class CorrectionPositionDTO
    {
        public int PozId { get; set; }
        public int PozIdPrzed { get; set; }
        public string Jm { get; set; }
        public decimal Ilosc { get; set; }
        public decimal IloscPrzed { get; set; }
        public decimal Cena { get; set; }
        public decimal CenaPrzed { get; set; }
        public string StawkaVAT { get; set; }
        public string StawkaVATPrzed { get; set; }
        public decimal ProcentVAT { get; set; }
        public decimal ProcentVATPrzed { get; set; }
        public decimal Koszt { get; set; }
        public decimal KosztPrzed { get; set; }
        /// <summary>
        /// Each line carries its own Kurs besides the header's.
        /// </summary>
        public decimal Kurs { get; set; }
        public string PrefiksIndeks { get; set; }
    }
}
