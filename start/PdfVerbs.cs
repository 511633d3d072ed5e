using System;
using System.IO;
using GALBEVIA.Integrations.BaseLinker.Domain.Service;

namespace GALBEVIA.Start
{
    static partial class Program
    {
        /// <summary>Job 16: the PDF of a sale document, made by the document service from its stored HTML.</summary>
        static int Pdf(string[] args)
        {
            var service = new PDFService();
            var pdf = service.GetPDFDocument(args[0]) ?? throw new InvalidOperationException($"the document service returned no PDF of document {args[0]}");
            File.WriteAllBytes(args[1], pdf);
            Console.WriteLine($"{service.GetDocumentNumber(args[0])}  {args[1]}  {pdf.Length} bytes");
            return 0;
        }
    }
}
