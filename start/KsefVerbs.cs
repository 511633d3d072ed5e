using System;
using System.Linq;
using GALBEVIA.KSeF.Client;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>Builds the FA(3) XML of a sale invoice or correction, saves it under the invoice's number and prints it.</summary>
        static int Ksef(string[] args)
        {
            var factory = new KSeFFactory();
            int dokspId = int.Parse(args[1]);
            var faktura = args[0] == "correction" ? factory.UtworzKorekte(dokspId)
                : args[0] == "invoice" ? factory.UtworzFakture(dokspId, args.Contains("--receipt"))
                : throw new ArgumentException("ksef invoice|correction DOKSP_ID");
            if (faktura == null) return 1;
            Console.WriteLine(factory.SaveInvoiceXMLToDataBase(faktura));
            return 0;
        }
    }
}
