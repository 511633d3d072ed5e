/*
 * Holds one debt: payment deadline and payment date, a paid flag, the amount and the paid amount.
 */
using System;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public class Debt
    {
        public DateTime PaymentDeadline { get; set; }
        public DateTime PaymentDate { get; set; }
        public bool IsPaid { get; set; }
        public decimal Value { get; set; }
        public decimal PaidValue { get; set; }

    }
}
