/*
 * Declares the invoice correction as eNova receives it. Totals come in two sets (Netto, Vat,
 * Brutto and their …Pln forms), together with a VAT table and CorrectionPosition lines.
 */
using System;
using GALBEVIA.Enova.Repository.Models.PositionModels;

namespace GALBEVIA.Enova.Repository.Models
{
    public class EnovaInvoiceCorrection
    {
        public int DokId { get; set; }
        public string Numer { get; set; }
        public string SposobPlatnosci { get; set; }
        public string Waluta { get; set; }
        public string KontrahentFiks { get; set; }
        public string KontrSkrot { get; set; }
        public TypKontrahentaEnova KontrahentRodzaj { get; set; }
        public DateTime DataTransakcji { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime TerminPlatnosci { get; set; }
        public decimal Kurs { get; set; }
        public decimal NettoPln { get; set; }
        public decimal VatPln { get; set; }
        public decimal BruttoPln { get; set; }
        public decimal Netto { get; set; }
        public decimal Vat { get; set; }
        public decimal Brutto { get; set; }
        /// <summary>
        /// Each entry holds only a rate name and a percent, no amounts, since EnovaPositionVat has
        /// just Stawka and Procent.
        /// </summary>
        public EnovaPositionVat[] TabelaVat { get; set; }
        public CorrectionPosition[] Pozycje { get; set; }
    }
}
