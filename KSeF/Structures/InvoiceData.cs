/*
 * Holds one invoice's header, totals, annotations and lines, using the generated KsefXml types for
 * the kind, annotations and lines. The static WybierzRodzajFaktury turns a correction flag into
 * KOR and anything else into VAT, which callers can store in RodzajFaktury.
 */
using KsefXml;
using System;
using System.Collections.Generic;

namespace GALBEVIA.KSeF.Structures
{
    public class InvoiceData
    {
        public string SymbolWaluty { get; set; }
        /// <summary>
        /// No constructor sets the dates, so any left unassigned keep DateTime.MinValue.
        /// </summary>
        public DateTime DataWystawienia { get; set; }
        public DateTime DataSprzedazy { get; set; }
        public string MiejsceWystawienia { get; set; }
        public string NumerFa { get; set; }
        public string IDPowiazanego { get; set; }
        public decimal SumaWartosciSprzedazyNetto { get; set; }
        public decimal KwotaPodatkuOdSumyWartosciNetto { get; set; }
        public decimal KwotaNaleznosciOgolem { get; set; }
        /// <summary>
        /// Holds default(TRodzajFaktury) until assigned.
        /// </summary>
        public TRodzajFaktury RodzajFaktury { get; set; }
        /// <summary>
        /// Uses the schema type FakturaFaAdnotacje, not the InvoiceAnnotations class, and nothing
        /// here converts between them.
        /// </summary>
        public FakturaFaAdnotacje Adnotacje { get; set; }
        /// <summary>
        /// Invoice lines in generated schema form; the totals above are stored as given and are not
        /// recomputed from these lines.
        /// </summary>
        public List<FakturaFaFaWiersz> WierszeFa { get; set; }
        public string NrKSeF { get; set; }
        public char Rodzaj { get; set; }
        public decimal Skonto { get; set; }
        public decimal Kurs { get; set; }
        public int SposobPrzelicz { get; set; }
        public DateTime TerminPlatnosci { get; set; }
        //==============================================
        public static TRodzajFaktury WybierzRodzajFaktury(bool correction = false)
        {
            //Wyjaśnienie enuma:
            //VAT = faktury VAT,
            //KOR = faktury korygujące.
            if (correction)
                return TRodzajFaktury.KOR;
            else
                return TRodzajFaktury.VAT;
        }
    }
}
