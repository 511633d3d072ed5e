// Stand-in for the BaseLinker API (connector): POST with multipart form fields token, method and
// parameters (JSON). Each API method is a method of this class (in its partial files) of the same
// name, taking the parameters and returning the reply's fields; state is kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Servers
{
    partial class BaseLinkerApi : IService
    {
        /// <summary>The token the stand-in accepts (the BaseLinkerConfigJson setting holds the same).</summary>
        static readonly string Token = Environment.GetEnvironmentVariable("BASELINKER_TOKEN") ?? "stand-in-token";

        readonly object sync = new object();

        class ApiError : Exception
        {
            public readonly string Code;
            public ApiError(string code, string message) : base(message) { Code = code; }
        }

        /// <summary>The API's methods: those returning the reply, named in lowerCamelCase (not helpers such as Order).</summary>
        static bool IsApiMethod(MethodInfo method) => method.ReturnType == typeof(JObject) && char.IsLower(method.Name[0]);

        /// <summary>
        /// A new id after the last one, at least the seconds since 2020: ids are not used again after a restart
        /// (the ERP keeps its links to products and its reservations of orders by them).
        /// </summary>
        internal static int NewId(int last) => Math.Max(last + 1, (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1577836800));

        public void Handle(HttpListenerContext context)
        {
            var form = ReadForm(context);
            JObject reply;
            try
            {
                form.TryGetValue("method", out var method);
                if (!form.TryGetValue("token", out var token) || token != Token)
                    throw new ApiError("ERROR_BAD_TOKEN", "Invalid user token");
                var handler = GetType().GetMethod(method ?? "", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (handler == null || !IsApiMethod(handler))
                    throw new ApiError("ERROR_UNKNOWN_METHOD", "An unknown method has been used");
                var parameters = JObject.Parse(form.TryGetValue("parameters", out var json) && json != "" ? json : "{}");
                lock (sync)
                    reply = (JObject)handler.Invoke(this, new object[] { parameters });
                reply.AddFirst(new JProperty("status", "SUCCESS"));
            }
            catch (Exception ex) when (ex is ApiError || ex.InnerException is ApiError)
            {
                var error = ex as ApiError ?? (ApiError)ex.InnerException;
                reply = new JObject { ["status"] = "ERROR", ["error_code"] = error.Code, ["error_message"] = error.Message };
            }
            Program.Reply(context, 200, "application/json", reply.ToString());
        }

        /// <summary>The fields of a multipart/form-data or url-encoded POST body.</summary>
        static Dictionary<string, string> ReadForm(HttpListenerContext context)
        {
            var body = Program.ReadBody(context);
            var type = context.Request.ContentType ?? "";
            var boundary = Regex.Match(type, "boundary=\"?([^\";]+)").Groups[1].Value;
            if (boundary == "")
                return body.Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                    .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p[1]));
            var fields = new Dictionary<string, string>();
            foreach (var part in body.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                var name = Regex.Match(part, "name=\"?([^\";\r\n]+)");
                var start = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (name.Success && start >= 0)
                    fields[name.Groups[1].Value] = part.Substring(start + 4).TrimEnd('\r', '\n');
            }
            return fields;
        }
    }
}
