/*
 * Plain property bag for one party's identifier, name, address, contact and bank account values,
 * all held as strings with no validation or defaults, so each starts null.
 */
namespace GALBEVIA.KSeF.Structures
{
    public class Contrahent
    {
        public string NIP { get; set; }
        public string Nipx { get; set; }
        public string Nazwa { get; set; }
        /// <summary>
        /// Kept apart from Ulica and NrDomu, and nothing here derives one form from the other, so
        /// callers must fill whichever form they later read.
        /// </summary>
        public string Ulica_Nr { get; set; }
        public string Ulica { get; set; }
        public string NrDomu { get; set; }
        public string Miejscowosc { get; set; }
        public string KodPocztowy { get; set; }
        public string EMail { get; set; }
        public string Telefon { get; set; }
        public string RodzajKraj { get; set; }
        public string NrKontaBankowego { get; set; }
    }
}
