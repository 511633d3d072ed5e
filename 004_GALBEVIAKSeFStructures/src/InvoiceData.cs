using GALBEVIA.KSeF.Schemas.KSeF_ver2;
using System;

namespace GALBEVIA.KSeF.Structures
{
    public class InvoiceData
    {
        public string SymbolWaluty { get; set; }
        public DateTime DataWystawienia { get; set; }
        public string MiejsceWystawienia { get; set; }
        public string NumerFa { get; set; }
        public string IDPowiazanego { get; set; }
        public decimal SumaWartosciSprzedazyNetto { get; set; }
        public decimal KwotaPodatkuOdSumyWartosciNetto { get; set; }
        public decimal KwotaNaleznosciOgolem { get; set; }
        public TRodzajFaktury RodzajFaktury { get; set; }
        public FakturaFAAdnotacje Adnotacje { get; set; }
        /// <summary>
        /// Invoice lines in generated schema form; the totals above are stored as given and are not
        /// recomputed from these lines.
        /// </summary>
        public FakturaFAFaWiersz[] WierszeFa { get; set; }
        public string NrKSeF { get; set; }
        public char Rodzaj { get; set; }
        //==============================================
        public static TRodzajFaktury WybierzRodzajFaktury(bool correction = false)
        {
            //Wyjaśnienie enuma:
            //Item1 = VAT,
            //Item2 = KOREKTA - faktury korygujące,
            //Item3 = ZAL - faktury zaliczkowe,
            //Item4 = ROZ - faktury rozliczające.
            if (correction)
                return TRodzajFaktury.Item2;
            else
                return TRodzajFaktury.Item1;
        }
    }
}
