/*
 * Declares a line of an eNova document and its parts (article, values and VAT rate) as nested
 * objects, plus the correction line. EnovaPositionDTO carries the same data flat, with ArtId,
 * ArtRodzaj, StawkaVat and ProcentVat in one row.
 */
namespace GALBEVIA.Enova.Repository.Models.PositionModels
{
    public class EnovaPosition
    {
        public int PozId { get; set; }
        /// <summary>
        /// The nested article; its Rodzaj is a TowarRodzaj enum where the DTO has an int.
        /// </summary>
        public EnovaPositionArticle Artykul { get; set; }
        public decimal Ilosc { get; set; }
        public EnovaPositionValues Wartosc { get; set; }
        public EnovaPositionVat Vat { get; set; }
        public EnovaAttribute[] Atrybuty { get; set; }
    }

    public class EnovaPositionArticle
    {
        public int ArtykulId { get; set; }
        public string Kod { get; set; }
        public string Nazwa { get; set; }
        public TowarRodzaj Rodzaj { get; set; }
        public string Jm { get; set; }
    }

    /// <summary>
    /// Totals and per-unit prices, held as given; this type enforces no relation between netto, VAT
    /// and brutto.
    /// </summary>
    public class EnovaPositionValues
    {
        public decimal WartoscNetto { get; set; }
        public decimal WartoscVat { get; set; }
        public decimal WartoscBrutto { get; set; }
        public decimal CenaJednostkowaNetto { get; set; }
        public decimal VatJednostkowy { get; set; }
        public decimal CenaJednostkowaBrutto { get; set; }
    }

    public class EnovaPositionVat
    {
        public string Stawka { get; set; }
        public decimal Procent { get; set; }
    }

    /// <summary>The kind of an article in eNova, converted from the ERP's article kind number.</summary>
    public enum TowarRodzaj
    {
        /// <summary>
        /// Explicit 0 and 1 fix the number that each kind stands for.
        /// </summary>
        Towar = 0,
        Usluga = 1
    }

    /// <summary>
    /// Has the same members as CorrectionPositionDTO, one for one, and each …Przed field holds the
    /// value from before the correction.
    /// </summary>
    public class CorrectionPosition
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
        public decimal Kurs { get; set; }
        public string PrefiksIndeks { get; set; }
    }
}
