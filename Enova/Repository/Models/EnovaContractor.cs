/*
 * Declares the contractor shape that eNova receives, its bank accounts, and the contractor-kind
 * enum that the document models use. Compared with EnovaContractorDTO, it adds CzyPodatnikVAT,
 * VATLiczonyOd, house and flat numbers and a list of accounts, and it holds AdresKodPocztowy as an
 * int.
 */
namespace GALBEVIA.Enova.Repository.Models
{
    /// <summary>The contractor as eNova receives it (JSON of the ReturnContractor callback).</summary>
    public class EnovaContractor
    {
        public string Kod { get; set; }
        public string Nazwa { get; set; }
        public string NIP { get; set; }
        public bool CzyPodatnikVAT { get; set; }
        public string REGON { get; set; }
        public string KontaktTelefonKomorkowy { get; set; }
        public string KontaktEmail { get; set; }
        public string SposobZaplaty { get; set; }
        public int Termin { get; set; }
        public string RodzajPodmiotu { get; set; }
        public string FormaPrawna { get; set; }
        public int VATLiczonyOd { get; set; }
        public bool BlokadaSprzedazy { get; set; }
        public string Waluta { get; set; }
        public string AdresUlica { get; set; }
        public string AdresNrDomu { get; set; }
        public string AdresNrLokalu { get; set; }
        /// <summary>
        /// An int, so a code read as text must be digits only to be stored, and any leading zero is
        /// lost.
        /// </summary>
        public int AdresKodPocztowy { get; set; }
        public string AdresZagranicznyKodPocztowy { get; set; }
        public string AdresPoczta { get; set; }
        public string AdresMiejscowosc { get; set; }
        public string AdresKodKraju { get; set; }
        public BankAccount[] RachunkiBankowe { get; set; }
    }

    public class BankAccount
    {
        public string Kod { get; set; }
        public string NrRachunku { get; set; }
        /// <summary>
        /// Marks the default account; nothing in this type limits how many accounts set it.
        /// </summary>
        public bool Domyslny { get; set; }
        public string Waluta { get; set; }
    }

    /// <summary>The kind of a contractor in eNova, converted from the ERP's contractor kind number.</summary>
    public enum TypKontrahentaEnova
    {
        /// <summary>
        /// Explicit values keep each kind's number fixed if the members are reordered.
        /// </summary>
        Kontrahent = 0,
        Bank = 1,
        UrzadSkarbowy = 2,
        Pracownik = 3
    }
}
