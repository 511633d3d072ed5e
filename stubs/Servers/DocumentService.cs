// Stand-in for the HTML-to-PDF document service (client: part 029): POST
// <segment>/Document/ConvertHTMLToPDF with JSON {"motonetPH", "fiksPH", "html"}, html being Base64 of the
// GZip of the UTF-8 HTML; answers {"pdf": "<Base64 of the PDF>"}. The PDF is made from the sent HTML by
// wkhtmltopdf (Debian's package, installed by scripts/services.sh); rendering is not rebuilt here.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Servers
{
    class DocumentService : IService
    {
        public void Handle(HttpListenerContext context)
        {
            if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.EndsWith("/Document/ConvertHTMLToPDF", StringComparison.OrdinalIgnoreCase))
            {
                Program.Reply(context, 404, "text/plain", "no method " + context.Request.Url.AbsolutePath);
                return;
            }
            var body = JObject.Parse(Program.ReadBody(context));
            var html = (string)body["html"];
            if (string.IsNullOrEmpty((string)body["motonetPH"]) || string.IsNullOrEmpty((string)body["fiksPH"]) || string.IsNullOrEmpty(html))
            {
                Program.Reply(context, 400, "application/json", new JObject { ["error"] = "motonetPH, fiksPH and html are required" }.ToString());
                return;
            }
            var pdf = ToPdf(Gunzip(Convert.FromBase64String(html)));
            Program.Reply(context, 200, "application/json", new JObject { ["pdf"] = Convert.ToBase64String(pdf) }.ToString());
        }

        static byte[] Gunzip(byte[] compressed)
        {
            using (var input = new GZipStream(new MemoryStream(compressed), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                input.CopyTo(output);
                return output.ToArray();
            }
        }

        /// <summary>The PDF of the HTML (UTF-8 bytes), through wkhtmltopdf and temporary files.</summary>
        static byte[] ToPdf(byte[] html)
        {
            var source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
            var target = Path.ChangeExtension(source, ".pdf");
            try
            {
                File.WriteAllBytes(source, html);
                var start = new ProcessStartInfo("wkhtmltopdf", $"-q --encoding utf-8 \"{source}\" \"{target}\"") { UseShellExecute = false, RedirectStandardError = true };
                using (var process = Process.Start(start))
                {
                    var errors = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (!File.Exists(target))
                        throw new InvalidOperationException("wkhtmltopdf: " + errors);
                }
                return File.ReadAllBytes(target);
            }
            finally
            {
                File.Delete(source);
                File.Delete(target);
            }
        }
    }
}
