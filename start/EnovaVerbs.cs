/*
 * Dispatches the eNova jobs on the first argument to one EnovaService. The payments, contractor,
 * contractors and documents verbs only start work in the service and return 0. The fiks and get
 * forms instead fetch a JSON text, print it and set the exit code from it.
 */
using System;
using System.Configuration;
using System.Linq;
using GALBEVIA.Enova.Export;
using SelroTro.Ogolne;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>
        /// Jobs 20-23: contractors and documents to the eNova queues, payments from eNova, and the
        /// JSON of the WSEnova callbacks. Failures inside the service go to the error log (sv_log).
        /// </summary>
        static int Enova(string[] args)
        {
            var service = new EnovaService();
            string json;
            switch (args.FirstOrDefault())
            {
                case "payments": service.EnovaPaymentsService(); return 0;
                case "contractor": service.SendContractorToQueueEnova(int.Parse(args[1])); return 0;
                // Unlike the contest dates, this parse uses the current culture.
                case "contractors": service.SendContractorsToQueueEnova(DateTime.Parse(args[1])); return 0;
                // "--modified" is looked for anywhere among the arguments, so its position after
                // DAY is not enforced.
                case "documents": service.EnovaWarehouseDocumentsService(DateTime.Parse(args[1]), args.Contains("--modified")); return 0;
                case "fiks":
                    // The EnovaFiksAddress app setting is a format string whose {0} receives the
                    // contractor id text. The Rabbit connection values come from CLOgolne.
                    json = service.FetchContractorFiks(int.Parse(args[1]), string.Format(ConfigurationManager.AppSettings["EnovaFiksAddress"], args[1]),
                        CLOgolne.EnovaRabbitAddress, CLOgolne.EnovaRabbitPort, CLOgolne.EnovaRabbitVHost, CLOgolne.EnovaRabbitUsername, CLOgolne.EnovaRabbitPassword);
                    break;
                // The when guards send a "get" with fewer than three arguments, or with an unknown
                // kind, to default. Because of that, args[2] is never read out of range.
                case "get" when args.Length > 2 && args[1] == "contractor": json = service.GetEnovaContractor(args[2]); break;
                case "get" when args.Length > 2 && args[1] == "pz": json = service.EnovaPZ(args[2]); break;
                case "get" when args.Length > 2 && args[1] == "wz": json = service.EnovaWarehouseDocument(args[2], args.Contains("--mag")); break;
                case "get" when args.Length > 2 && args[1] == "correction": json = service.EnovaWarehouseCorrectionDocument(args[2]); break;
                default: return PrintHelp(1);
            }
            Console.WriteLine(json);
            // A null or empty JSON prints as an empty line and gives exit code 1.
            return string.IsNullOrEmpty(json) ? 1 : 0;
        }
    }
}
