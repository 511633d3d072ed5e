/*
 * Holds configurable endpoint strings and three integer settings as plain properties with no
 * defaults, so the strings start null and the integers start at zero.
 */
namespace GALBEVIA.KSeF.Structures
{
    public class KSeFLinksLibrary
    {
        public string BaseURL { get; set; }
        public string AuthorisationChallenge { get; set; }
        public string InitialisationWithToken { get; set; }
        public string GetSessionStatus { get; set; }
        public string SendInvoice { get; set; }
        public string GetInvoiceStatus { get; set; }
        public string GetInvoice { get; set; }
        public string TerminateSession { get; set; }
        /// <summary>
        /// No range is enforced on these integers; zero or negative values pass unchanged.
        /// </summary>
        public int InvoiceDelay { get; set; }
        public int PageSize { get; set; }
        public int PageOffset { get; set; }
    }
}
