/*
 * Holds a contractor as read from the ERP, kept flat and in ERP types. Compared with
 * EnovaContractor, it carries one NrRachunku instead of a RachunkiBankowe array and holds
 * AdresKodPocztowy as text instead of an int. It also has no CzyPodatnikVAT, VATLiczonyOd or house
 * and flat numbers.
 */
namespace GALBEVIA.Enova.Repository.DTOs
{
    /// <summary>
    /// A contractor as the ERP reads it for eNova (SVKontrahent.GetEnovaContractor); Kod is its FIKS.
    /// </summary>
    public class EnovaContractorDTO
    {
        public string Kod { get; set; }
        public string Nazwa { get; set; }
        public string NIP { get; set; }
        public string REGON { get; set; }
        public string KontaktTelefonKomorkowy { get; set; }
        public string KontaktEmail { get; set; }
        public string SposobZaplaty { get; set; }
        public int Termin { get; set; }
        public string RodzajPodmiotu { get; set; }
        public string FormaPrawna { get; set; }
        public bool BlokadaSprzedazy { get; set; }
        public string Waluta { get; set; }
        public string AdresUlica { get; set; }
        public string AdresKodPocztowy { get; set; }
        public string AdresZagranicznyKodPocztowy { get; set; }
        public string AdresPoczta { get; set; }
        public string AdresMiejscowosc { get; set; }
        public string AdresKodKraju { get; set; }
        /// <summary>
        /// A single account number; the eNova shape lists accounts with a code, a default flag and
        /// a currency for each.
        /// </summary>
        public string NrRachunku { get; set; }
    }
}
