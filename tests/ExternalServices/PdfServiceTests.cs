/*
 * Checks PDF output for stored sale documents. The constructor seeds one distributor and two
 * document numbers, and only 3911 gets HTML. The tests expect PDFService to return a PDF of that
 * HTML and to throw when a document has no HTML, and DocumentService to return null when nothing
 * answers at its address. The first test needs the pdftotext tool on the PATH to read the PDF back
 * as text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Dapper;
using GALBEVIA.Integrations.BaseLinker.Domain.Service;
using Config = GALBEVIA.Integrations.ExternalServices.Model.ExternalServicesConfig;
using GALBEVIA.Integrations.ExternalServices.Service;
using SelroTro.MotoDB;
using Xunit;

namespace GALBEVIA.Tests.ExternalServices
{
    public class PdfServiceTests
    {
        public PdfServiceTests()
        {
            // Every distributor row is deleted before one is inserted, so the table holds exactly
            // the MN-3911/FK-3911 pair; xUnit runs this constructor again before each test.
            using (var connection = SVDBManager.OpenConnection())
                connection.Execute(@"delete from dystrybutor; insert into dystrybutor (nr_motonet, nr_fiks) values ('MN-3911', 'FK-3911');
                    delete from dokument_sp where doksp_id in (3911, 3912); delete from dokument_html where doksp_id in (3911, 3912);
                    insert into dokument_sp (doksp_id, numer) values (3911, 'FV/3911/2030'), (3912, 'FV/3912/2030');
                    insert into dokument_html (doksp_id, html) values (3911,
                        '<html><head><meta charset=""utf-8""></head><body><h1>Faktura FV/3911/2030</h1><p>Świeca zapłonowa 2 szt.</p></body></html>');");
        }

        [Fact]
        public void PdfOfTheStoredHtmlHoldsTheDocumentsText()
        {
            var service = new PDFService();

            var pdf = service.GetPDFDocument("3911");

            Assert.Equal("FV/3911/2030", service.GetDocumentNumber("3911"));
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, pdf);
            // The "-" argument makes pdftotext print to standard output, which is decoded as UTF-8
            // so the Polish letters compare equal.
            var start = new ProcessStartInfo("pdftotext", $"\"{file}\" -") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
            using (var process = Process.Start(start))
            {
                var text = process.StandardOutput.ReadToEnd();
                Assert.Contains("Faktura FV/3911/2030", text);
                Assert.Contains("Świeca zapłonowa 2 szt.", text);
            }
            File.Delete(file);
        }

        [Fact]
        public void NoStoredHtmlThrowsAndAnUnreachableServiceGivesNoPdf()
        {
            // Document 3912 has a number in dokument_sp but no dokument_html row.
            var error = Assert.Throws<InvalidOperationException>(() => new PDFService().GetPDFDocument("3912"));
            Assert.Contains("3912", error.Message);

            // This relies on nothing listening on port 5999 of the loopback address.
            var unreachable = new DocumentService(new Config("http://127.0.0.1:5999/documents", "MN-3911", "FK-3911"));
            Assert.Null(unreachable.ConvertHtmlToPDF("<p>x</p>"));
        }
    }
}
