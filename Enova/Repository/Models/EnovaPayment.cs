using System;

namespace GALBEVIA.Enova.Repository.Models
{
    /// <summary>
    /// A settlement of a sale document as the eNova REST API returns it; ReturnCode 200-299 means
    /// success.
    /// </summary>
    public class EnovaPayment
    {
        public int ReturnCode { get; set; }
        public string DocumentSymbol { get; set; }
        public decimal Amount { get; set; }
        public DateTime PaymentDate { get; set; }
    }
}
