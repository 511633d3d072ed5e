/*
 * Serves as the entry point for both windowed and command-line use. Main first forces Startup's
 * static constructor to run. With no arguments it then shows MainWindow built from Screens;
 * otherwise it looks up the first argument in Verbs and hands the remaining arguments to that job.
 * Each job returns the process exit code. PrintHelp builds its usage text from the same Verbs
 * table, so a new entry there becomes both runnable and listed. Exceptions from a job are caught
 * in one place, printed to stderr, logged and turned into exit code 1. Print is the shared
 * reflection-based row dumper that the verb files use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALBEVIA.Common.Logs;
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
            // "help" returns 0. A missing or unknown verb also reaches PrintHelp, but with exit
            // code 1.
            ["help"] = ("help", args => PrintHelp(0)),
            ["ksef"] = ("ksef invoice DOKSP_ID [--receipt] | ksef correction DOKSP_ID", Ksef),
            ["contest"] = ("contest report ID FROM TO PREFIX... | contest mark DOC_ID", Contest),
            ["routes"] = ("routes list | deliveries | templates | add NAME ROUTE_ID:DELIVERY_ID,... ... | delete TEMPLATE_ID... | delete-route TEMPLATE_ID ROUTE_ID | delete-delivery TEMPLATE_ID ROUTE_ID DELIVERY_ID", Routes),
            ["discounts"] = ("discounts KONTR_ID", Discounts),
            ["pdf"] = ("pdf DOC_ID FILE", Pdf),
            ["import-attributes"] = ("import-attributes FILE | import-attributes sample FILE", ImportAttributes),
            ["settings"] = ("settings [NAME VALUE]", Settings),
            ["token"] = ("token LOGIN PASSWORD | token decode TOKEN", Token),
            ["baselinker"] = ("baselinker storages | categories [add NAME | delete ID] | products [add ART_ID CATEGORY_ID | list | data ID... | prices | delete ID]\n"
                + "    | links [search TEXT [PAGE] | sku SKU | clear ART_ID | delete ART_ID | stock-config ART_ID [JSON]] | stock ART_ID | prices PREFIX_INDEX KONTR_ID\n"
                + "    | orders [list FROM_DATE | statuses | status ORDER_ID STATUS_ID | reserve FROM_DATE LOGIN_ID] | journal [LAST_LOG_ID] | debt DOKSP_ID\n"
                + "    | documents [series | invoices ORDER_ID | add-invoice ORDER_ID SERIES_ID | invoice-file INVOICE_ID FILE [NUMBER] | receipts | receipt ORDER_ID | push DOKSP_ID ORDER_ID]", BaseLinker),
            ["migrate-addresses"] = ("migrate-addresses run|save-log|save-ids|restore-ids|rollback|clear...", MigrateAddresses),
            ["enova"] = ("enova contractor KONTR_ID | contractors DAY | fiks KONTR_ID | documents DAY [--modified] | payments | get contractor FIKS | get pz NUMBER | get wz NUMBER [--mag] | get correction NUMBER", Enova),
            ["attributes"] = ("attributes   (the attributes and categories screen)", Attributes),
            ["import-attributes-ui"] = ("import-attributes-ui   (the attribute import screen)", ImportAttributesUi),
            ["bonuses"] = ("bonuses (opens the Bonusy screen)", Bonuses),
        };

        /// <summary>Main window buttons: caption and the module screen it opens.</summary>
        static readonly List<(string Caption, Func<Form> Open)> Screens = new List<(string, Func<Form>)>
        {
            ("Bonusy", () => new GALBEVIA.Bonuses.UI.BonusesForm(null)),
            ("Atrybuty i kategorie artykułów", () => new GALBEVIA.Articles.AttributesAndCategories.GUI.Forms.FrmAttributesAndCategories()),
            ("Import atrybutów", ImportAttributesForm),
        };

        /// <summary>
        /// Windows Forms needs a single-threaded apartment. This covers both the main window and
        /// verbs such as bonuses that run a form themselves.
        /// </summary>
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
            // Lookup uses the dictionary's default comparer, so verb names are case-sensitive.
            if (!Verbs.TryGetValue(args[0], out var verb))
                return PrintHelp(1);
            try
            {
                // The verb name is dropped before the call. For example, "discounts 42" runs
                // Discounts with the one-element array {"42"}.
                return verb.Run(args.Skip(1).ToArray());
            }
            catch (Exception ex)
            {
                // Only the message goes to stderr. The full exception goes to the log under the
                // verb name.
                Console.Error.WriteLine($"{args[0]}: {ex.Message}");
                Log.Write(ex, args[0]);
                Log.Flush();
                return 1;
            }
        }

        static int PrintHelp(int exitCode)
        {
            Console.WriteLine("Usage: GALBEVIA.exe [VERB ARGS...]   (no verb opens the main window)");
            // Usage strings that contain line breaks, like the baselinker one, print as extra
            // indented lines.
            foreach (var verb in Verbs.Values)
                Console.WriteLine("  " + verb.Usage);
            return exitCode;
        }

        /// <summary>Prints each row's public properties on one line.</summary>
        static void Print<T>(IEnumerable<T> rows)
        {
            // typeof(T) is the static element type, so only that type's public properties are
            // listed. A null property value prints as nothing after the "=".
            foreach (var row in rows)
                Console.WriteLine(string.Join("  ", typeof(T).GetProperties().Select(p => $"{p.Name}={p.GetValue(row)}")));
        }
    }
}
