/*
 * Lists each discount group row that DiscountRepository returns for the contractor id in the first
 * argument. Each row shows its value, source and margin settings, followed by indented lines of
 * that group's change history.
 */
using System;
using System.Linq;
using GALBEVIA.Discounts.Repository.Repositories;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>Job 27: a contractor's discount per discount group, its source and history.</summary>
        static int Discounts(string[] args)
        {
            // The trailing 0 and false are passed as they stand. A missing or non-numeric id
            // throws, and Main reports that and returns 1.
            foreach (var discount in new DiscountRepository().GetDiscountsForContrahent(int.Parse(args[0]), 0, false))
            {
                Console.WriteLine($"group={discount.DiscountGroupId}  discount={discount.DiscountValue}  source={discount.Source}  specialRate={discount.SpecialRate}"
                    + $"  minMarginControl={discount.MinMarginControl}  minMargin={discount.MinMarginValue}");
                // Each history entry prints the previous value, the change time and the
                // SurnameName of the user who made the change.
                foreach (var history in discount.DiscountHistory)
                    Console.WriteLine($"  history {history.Id}: previous={history.PreviousDiscountGroupValue}  changed={history.DateOfLastChangeToDiscountGroupValue:yyyy-MM-dd HH:mm}"
                        + $"  by={history.UserWhoMadeChangeToDiscountGroup.SurnameName}");
            }
            return 0;
        }
    }
}
