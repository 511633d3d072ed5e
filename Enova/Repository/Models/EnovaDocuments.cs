/*
 * Declares the document shapes that eNova receives: a document contractor, attributes, a goods
 * received note and a warehouse document. Each document has nested EnovaPosition lines and an
 * Atrybuty list. Unlike the ERP DTOs, the contractor kind here is a TypKontrahentaEnova enum.
 */
using System;
using GALBEVIA.Enova.Repository.Models.PositionModels;

namespace GALBEVIA.Enova.Repository.Models
{
    public class EnovaDocumentContractor
    {
        public int KontrId { get; set; }
        public string KontrahentFiks { get; set; }
        public string KontrahentSkrot { get; set; }
        public TypKontrahentaEnova KontrahentRodzaj { get; set; }
    }

    /// <summary>
    /// A free key/value pair that can be attached to a document or to a single line.
    /// </summary>
    public class EnovaAttribute
    {
        public string Klucz { get; set; }
        public string Wartosc { get; set; }
    }

    /// <summary>A goods received note as eNova receives it (ReturnPZ callback).</summary>
    public class EnovaPZ
    {
        public int DokId { get; set; }
        public string NumerPz { get; set; }
        public string NumerDostawcy { get; set; }
        public string NumerPzD { get; set; }
        public int PzDDokId { get; set; }
        public EnovaDocumentContractor Kontrahent { get; set; }
        public int Filia { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime DataTransakcji { get; set; }
        public EnovaPosition[] Pozycje { get; set; }
        public EnovaAttribute[] Atrybuty { get; set; }
    }

    /// <summary>A warehouse document as eNova receives it; null members are left out of the JSON.</summary>
    public class EnovaWarehouseDocument
    {
        public int DokId { get; set; }
        public string Numer { get; set; }
        public int Filia { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime DataTransakcji { get; set; }
        /// <summary>
        /// Nullable like the warehouse and sale fields below; the ERP DTO has no such field, so it
        /// stays null unless it is set.
        /// </summary>
        public bool? ObliczonyOdNetto { get; set; }
        public EnovaDocumentContractor Kontrahent { get; set; }
        public int? MagazynZrodlowy { get; set; }
        public int? MagazynDocelowy { get; set; }
        public string NumerDostawcy { get; set; }
        /// <summary>
        /// Nullable here, though the DTO's SprzedazDokId is a plain int.
        /// </summary>
        public int? SprzedazDokId { get; set; }
        public string SprzedazNumer { get; set; }
        public EnovaPosition[] Pozycje { get; set; }
        public EnovaAttribute[] Atrybuty { get; set; }
    }
}
