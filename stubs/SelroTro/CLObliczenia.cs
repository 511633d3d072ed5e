// Stand-in for the ERP's document calculation (SelroTro.Ogolne CLPozycjaObl, CLObliczenia,
// PrzeliczanieDok): a line's discounted net price and value (before and after a correction), and
// the per-rate net, VAT and gross of a document in its currency and in PLN. Amounts are rounded to
// 2 places (half away from zero); a correction's per-rate values are after minus before.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelroTro.Ogolne
{
    /// <summary>How a document's VAT is worked out: from the net sum per rate, or from each line's gross.</summary>
    public enum PrzeliczanieDok { Netto, Brutto }

    public class CLPozycjaObl
    {
        public decimal StawkaVat { get; }
        public decimal CenaNettoSkonto { get; }
        public decimal WartoscNettoSkonto { get; }
        public decimal CenaNettoPrzedKorektaSkonto { get; }
        public decimal WartoscNettoPrzedKorektaSkonto { get; }

        /// <summary>
        /// skonto is the document's discount in percent. The rate kind and the two flags (the
        /// callers pass "INNE", false, false: a plain taxed line) are not modelled.
        /// </summary>
        public CLPozycjaObl(decimal cenaNetto, decimal ilosc, decimal stawkaVat, string rodzajStawki,
            decimal cenaNettoPrzed, decimal iloscPrzed, decimal skonto, bool flaga1, bool flaga2)
        {
            StawkaVat = stawkaVat;
            CenaNettoSkonto = Round(cenaNetto * (100M - skonto) / 100M);
            WartoscNettoSkonto = Round(CenaNettoSkonto * ilosc);
            CenaNettoPrzedKorektaSkonto = Round(cenaNettoPrzed * (100M - skonto) / 100M);
            WartoscNettoPrzedKorektaSkonto = Round(CenaNettoPrzedKorektaSkonto * iloscPrzed);
        }

        internal static decimal Round(decimal value) => Math.Round(value, 2, MidpointRounding.AwayFromZero);
    }

    public class CLObliczenia
    {
        private readonly Dictionary<int, CLPozycjaObl> pozycje;
        private readonly decimal kurs;
        private readonly bool korekta;
        private readonly PrzeliczanieDok sposob;
        private readonly bool zaokraglaj;

        public Dictionary<decimal, decimal> WartoscDlaStawki_Netto { get; } = new Dictionary<decimal, decimal>();
        public Dictionary<decimal, decimal> WartoscDlaStawki_Vat { get; } = new Dictionary<decimal, decimal>();
        public Dictionary<decimal, decimal> WartoscDlaStawki_Brutto { get; } = new Dictionary<decimal, decimal>();
        public Dictionary<decimal, decimal> WartoscDlaStawki_NettoPLN { get; } = new Dictionary<decimal, decimal>();
        public Dictionary<decimal, decimal> WartoscDlaStawki_VatPLN { get; } = new Dictionary<decimal, decimal>();
        public Dictionary<decimal, decimal> WartoscDlaStawki_BruttoPLN { get; } = new Dictionary<decimal, decimal>();

        public CLObliczenia(Dictionary<int, CLPozycjaObl> pozycje, decimal kurs, bool korekta, PrzeliczanieDok sposob, bool zaokraglaj)
        {
            this.pozycje = pozycje;
            this.kurs = kurs;
            this.korekta = korekta;
            this.sposob = sposob;
            this.zaokraglaj = zaokraglaj;
        }

        public void WykonajObliczenia()
        {
            foreach (var stawka in pozycje.Values.GroupBy(p => p.StawkaVat))
            {
                decimal netto = stawka.Sum(p => p.WartoscNettoSkonto - (korekta ? p.WartoscNettoPrzedKorektaSkonto : 0M));
                decimal vat = sposob == PrzeliczanieDok.Netto
                    ? R(netto * stawka.Key / 100M)
                    : stawka.Sum(p => Brutto(p.WartoscNettoSkonto, stawka.Key) - (korekta ? Brutto(p.WartoscNettoPrzedKorektaSkonto, stawka.Key) : 0M)) - netto;
                WartoscDlaStawki_Netto[stawka.Key] = netto;
                WartoscDlaStawki_Vat[stawka.Key] = vat;
                WartoscDlaStawki_Brutto[stawka.Key] = netto + vat;
                WartoscDlaStawki_NettoPLN[stawka.Key] = R(netto * kurs);
                WartoscDlaStawki_VatPLN[stawka.Key] = R(vat * kurs);
                WartoscDlaStawki_BruttoPLN[stawka.Key] = R(netto * kurs) + R(vat * kurs);
            }
        }

        private decimal Brutto(decimal netto, decimal stawka) => R(netto * (100M + stawka) / 100M);

        private decimal R(decimal value) => zaokraglaj ? CLPozycjaObl.Round(value) : value;
    }
}
