// Stand-in for the eNova REST API (under /enova/): hands out the contractors' FIKS numbers, logs in
// with the API token and out, and holds the settlements (payments) registered with it, each put on
// the Zaplaty queue of the RabbitMQ broker as eNova does, to be fetched by its address. State in memory.
//   GET  api/Fiks/{contractor}   the contractor's FIKS (a new one on first request), a JSON string
//   POST api/LoginApi            Authorization: Bearer <API token> -> {"Token": session}
//   POST api/LogoutApi           Authorization: Bearer <session>
//   GET  api/Payments/{id}       Authorization: Bearer <session> -> the settlement
//   POST api/Payments            {"DocumentSymbol", "Amount", "PaymentDate"}: registers a settlement
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;

namespace Servers
{
    class EnovaApi : IService
    {
        /// <summary>The API token the stand-in accepts (the EnovaAPIToken setting holds the same).</summary>
        static readonly string Token = Environment.GetEnvironmentVariable("ENOVA_TOKEN") ?? "stand-in-token";
        static readonly string Broker = Environment.GetEnvironmentVariable("ENOVA_RABBIT_URI") ?? "amqp://guest:guest@localhost:5672/";

        readonly object sync = new object();
        readonly Dictionary<string, string> fiksNumbers = new Dictionary<string, string>();
        int lastFiks;
        readonly HashSet<string> sessions = new HashSet<string>();
        readonly List<JObject> payments = new List<JObject>();

        public void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            // "/enova/api/Payments/3" -> ["", "enova", "api", "Payments", "3"]
            var path = request.Url.AbsolutePath.Split('/');
            var call = request.HttpMethod + " " + (path.Length > 3 ? path[3] : "");
            var bearer = (request.Headers["Authorization"] ?? "").Replace("Bearer ", "");
            lock (sync)
            {
                switch (call)
                {
                    case "GET Fiks" when path.Length > 4:
                        if (!fiksNumbers.TryGetValue(path[4], out var fiks))
                            fiksNumbers[path[4]] = fiks = (lastFiks = BaseLinkerApi.NewId(lastFiks)).ToString();
                        Json(context, 200, JsonConvert.SerializeObject(fiks));
                        return;
                    case "POST LoginApi" when bearer == Token:
                        var session = Guid.NewGuid().ToString("N");
                        sessions.Add(session);
                        Json(context, 200, new JObject { ["Token"] = session }.ToString());
                        return;
                    case "POST LogoutApi" when sessions.Remove(bearer):
                        Json(context, 200, "{}");
                        return;
                    case "GET Payments" when sessions.Contains(bearer) && path.Length > 4:
                        if (int.TryParse(path[4], out int id) && id >= 1 && id <= payments.Count)
                            Json(context, 200, payments[id - 1].ToString());
                        else
                            Json(context, 404, new JObject { ["ReturnCode"] = 404, ["DocumentSymbol"] = path[4] }.ToString());
                        return;
                    case "POST Payments":
                        var payment = JObject.Parse(Program.ReadBody(context));
                        payment["ReturnCode"] = 200;
                        payments.Add(payment);
                        var data = new JObject { ["Url"] = "api/Payments/" + payments.Count, ["InvoiceNumber"] = payment["DocumentSymbol"] };
                        Publish("Zaplaty", new JObject { ["message"] = data.ToString(Formatting.None) }.ToString(Formatting.None));
                        Json(context, 200, data.ToString());
                        return;
                    case "POST LoginApi":
                    case "POST LogoutApi":
                    case "GET Payments":
                        Json(context, 401, "{\"Message\": \"Authorization has been denied for this request.\"}");
                        return;
                }
            }
            Program.Reply(context, 404, "text/plain", "no such call " + call);
        }

        static void Json(HttpListenerContext context, int status, string body) => Program.Reply(context, status, "application/json", body);

        /// <summary>Puts a message on a durable queue of the broker, as eNova's side of the exchange.</summary>
        static void Publish(string queue, string message)
        {
            var factory = new ConnectionFactory { Uri = new Uri(Broker) };
            using (var connection = factory.CreateConnection())
            using (var channel = connection.CreateModel())
            {
                channel.QueueDeclare(queue, true, false, false, null);
                channel.BasicPublish("", queue, null, Encoding.UTF8.GetBytes(message));
            }
        }
    }
}
