/*
 * Declares the flat shapes in which documents are read from the ERP: a contractor, lines,
 * attributes, a goods received note and a warehouse document. Kinds arrive as plain numbers or
 * text (KontrahentRodzaj, ArtRodzaj, Rodzaj). Each line keeps its article, values and VAT in one
 * row, where the models in Enova.Repository.Models nest them as Artykul, Wartosc and Vat objects
 * and use enums.
 */
using System;

namespace GALBEVIA.Enova.Repository.DTOs
{
    /// <summary>The contractor of a document; KontrahentRodzaj is the ERP's contractor kind.</summary>
    public class EnovaDocumentContractorDTO
    {
        public int KontrId { get; set; }
        public string KontrahentFiks { get; set; }
        public string KontrahentSkrot { get; set; }
        public int KontrahentRodzaj { get; set; }
    }

    /// <summary>One document line with its article, values and VAT rate.</summary>
    public class EnovaPositionDTO
    {
        public int PozId { get; set; }
        public int ArtId { get; set; }
        public string ArtKod { get; set; }
        public string ArtNazwa { get; set; }
        /// <summary>
        /// A plain number here; the model's TowarRodzaj has Towar = 0 and Usluga = 1.
        /// </summary>
        public int ArtRodzaj { get; set; }
        public string ArtJm { get; set; }
        public decimal Ilosc { get; set; }
        public decimal WartoscNetto { get; set; }
        public decimal WartoscVat { get; set; }
        public decimal WartoscBrutto { get; set; }
        public decimal CenaJednostkowaNetto { get; set; }
        public decimal VatJednostkowy { get; set; }
        public decimal CenaJednostkowaBrutto { get; set; }
        public string StawkaVat { get; set; }
        public decimal ProcentVat { get; set; }
    }

    /// <summary>
    /// A key/value pair; neither document DTO here has an attribute array, while EnovaPZ,
    /// EnovaWarehouseDocument and EnovaPosition carry Atrybuty.
    /// </summary>
    public class EnovaAttributeDTO
    {
        public string Klucz { get; set; }
        public string Wartosc { get; set; }
    }

    /// <summary>A goods received note (PZ).</summary>
    public class EnovaPZDTO
    {
        public int DokId { get; set; }
        public string NumerPz { get; set; }
        public string NumerDostawcy { get; set; }
        public string NumerPzD { get; set; }
        public int PzDDokId { get; set; }
        public int Filia { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime DataTransakcji { get; set; }
        public EnovaDocumentContractorDTO Kontrahent { get; set; }
        public EnovaPositionDTO[] Pozycje { get; set; }
    }

    /// <summary>
    /// A warehouse document, or a sale document or its correction sent as one; Rodzaj is the
    /// ERP's document kind.
    /// </summary>
    public class EnovaWarehouseDocumentDTO
    {
        public int DokId { get; set; }
        public string Numer { get; set; }
        public string Rodzaj { get; set; }
        public int Filia { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime DataTransakcji { get; set; }
        public string NumerDostawcy { get; set; }
        /// <summary>
        /// A plain int here while EnovaWarehouseDocument makes it nullable, so a document with no
        /// sale link holds 0 unless it is set.
        /// </summary>
        public int SprzedazDokId { get; set; }
        public string SprzedazNumer { get; set; }
        public int? MagazynZrodlowy { get; set; }
        public int? MagazynDocelowy { get; set; }
        public EnovaDocumentContractorDTO Kontrahent { get; set; }
        public EnovaPositionDTO[] Pozycje { get; set; }
    }
}
