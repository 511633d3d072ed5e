using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALBEVIA.Integrations.BaseLinker.Domain;

namespace GALBEVIA.Start
{
    /// <summary>
    /// The program's start: sets up what the ERP would at start-up, then opens the main window or
    /// runs one job, named by its verb, through the modules' own classes.
    /// </summary>
    static partial class Program
    {
        /// <summary>Verb, its usage line, and the job it runs with the remaining arguments.</summary>
        static readonly Dictionary<string, (string Usage, Func<string[], int> Run)> Verbs = new Dictionary<string, (string, Func<string[], int>)>
        {
            ["help"] = ("help", args => PrintHelp(0)),
            ["bonuses"] = ("bonuses (opens the Bonusy screen)", Bonuses),
        };

        /// <summary>Main window buttons: caption and the module screen it opens.</summary>
        static readonly List<(string Caption, Func<Form> Open)> Screens = new List<(string, Func<Form>)>
        {
            ("Bonusy", () => new GALBEVIA.Bonuses.UI.BonusesForm(null)),
        };

        [STAThread]
        static int Main(string[] args)
        {
            // The one Mapper.Initialize of the program lives in Startup's static constructor.
            RuntimeHelpers.RunClassConstructor(typeof(Startup).TypeHandle);
            if (args.Length == 0)
            {
                Application.EnableVisualStyles();
                Application.Run(new MainWindow(Screens));
                return 0;
            }
            if (!Verbs.TryGetValue(args[0], out var verb))
                return PrintHelp(1);
            try
            {
                return verb.Run(args.Skip(1).ToArray());
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"{args[0]}: {ex.Message}");
                return 1;
            }
        }

        static int PrintHelp(int exitCode)
        {
            Console.WriteLine("Usage: GALBEVIA.exe [VERB ARGS...]   (no verb opens the main window)");
            foreach (var verb in Verbs.Values)
                Console.WriteLine("  " + verb.Usage);
            return exitCode;
        }

        /// <summary>Prints each row's public properties on one line.</summary>
        static void Print<T>(IEnumerable<T> rows)
        {
            foreach (var row in rows)
                Console.WriteLine(string.Join("  ", typeof(T).GetProperties().Select(p => $"{p.Name}={p.GetValue(row)}")));
        }
    }
}
