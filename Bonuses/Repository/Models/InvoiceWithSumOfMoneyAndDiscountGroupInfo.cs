/*
 * Adds one text field of discount group information to the invoice sums record.
 */
namespace GALBEVIA.Bonuses.Repository.Models
{
    public class InvoiceWithSumOfMoneyAndDiscountGroupInfo : InvoiceWithSumOfMoney
    {
        public string DiscountGroupInfo { get; set; }
    }
}
