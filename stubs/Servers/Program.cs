// Stand-in for the outside HTTP services the modules call (see README): one HttpListener on this
// machine, each service under its own first path segment, answering from state it keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Servers
{
    /// <summary>One outside service: answers the requests under its path segment.</summary>
    interface IService
    {
        void Handle(HttpListenerContext context);
    }

    static class Program
    {
        static readonly Dictionary<string, IService> Services = new Dictionary<string, IService>(StringComparer.OrdinalIgnoreCase)
        {
            ["baselinker"] = new BaseLinkerApi(),
            ["documents"] = new DocumentService(),
            ["enova"] = new EnovaApi(),
        };

        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/");
            listener.Start();
            Console.WriteLine("listening on " + string.Join(", ", listener.Prefixes));
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    var segment = context.Request.Url.Segments.Length > 1 ? context.Request.Url.Segments[1].TrimEnd('/') : "";
                    if (Services.TryGetValue(segment, out var service))
                        service.Handle(context);
                    else
                        Reply(context, 404, "text/plain", "no service " + segment);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    try { Reply(context, 500, "text/plain", ex.Message); } catch { }
                }
            }
        }

        public static string ReadBody(HttpListenerContext context)
        {
            using (var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding ?? Encoding.UTF8))
                return reader.ReadToEnd();
        }

        public static void Reply(HttpListenerContext context, int status, string contentType, string body) =>
            Reply(context, status, contentType, Encoding.UTF8.GetBytes(body));

        public static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
