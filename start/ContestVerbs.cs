/*
 * Runs job 25 from the command line through a single ContestService. The first argument chooses
 * between two actions. "report" prints contest summaries for one contractor over a date range, and
 * "mark" adds contest marks to one sale document. Anything else, including no arguments at all,
 * prints the usage and exits with 1.
 */
using System;
using System.Globalization;
using System.Linq;
using GALBEVIA.Contest.API;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>Job 25: contest report per contractor; contest marks of a sale document.</summary>
        static int Contest(string[] args)
        {
            var service = new ContestService();
            switch (args.FirstOrDefault())
            {
                case "report":
                    // Dates are parsed with the invariant culture, so the same date text is read
                    // the same way whatever the machine's regional settings are.
                    var from = DateTime.Parse(args[2], CultureInfo.InvariantCulture);
                    var to = DateTime.Parse(args[3], CultureInfo.InvariantCulture);
                    // args[1] is the contractor id, and every argument after TO is passed on as
                    // the prefix list. With no prefixes, an empty sequence is passed. A missing
                    // argument throws, and Main reports that as exit code 1.
                    foreach (var summary in service.GenerateContestRaport(int.Parse(args[1]), from, to, args.Skip(4)))
                    {
                        Console.WriteLine($"{summary.ContrahentName}  NIP={summary.ContrahentNip}  TotalScore={summary.TotalScore}");
                        Print(summary.Positions);
                    }
                    return 0;
                case "mark":
                    service.AddContestMakrsForSaleDocument(int.Parse(args[1]));
                    Console.WriteLine($"contest marks added for document {args[1]}");
                    return 0;
            }
            return PrintHelp(1);
        }
    }
}
