/*
 * Checks both logging paths. Log.Write and Flush must put the exception and its marker into the
 * error log file, and RequestResponseLogger must store the request, response body and status code
 * in request_response_log.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Dapper;
using GALBEVIA.Common.Logs;
using RestSharp;
using SelroTro.MotoDB;
using Xunit;

namespace GALBEVIA.Tests.Logs
{
    public class LogTests
    {
        [Fact]
        public void ErrorGoesToTheErrorLogFile()
        {
            // A fresh marker keeps earlier runs' entries in the same file from satisfying the
            // check.
            var marker = Guid.NewGuid().ToString("N");
            Log.Write(new InvalidOperationException("boom"), marker);
            // Flush comes before reading so that entries written just before reach the file.
            Log.Flush();

            var path = Log.GetLogPaths().Single(x => x.Contains(Log.LOG_ERROR));
            var text = File.ReadAllText(path);
            Assert.Contains(marker, text);
            Assert.Contains("InvalidOperationException: boom", text);
        }

        [Fact]
        public void RequestResponseEntryIsStoredInTheDatabase()
        {
            // A unique method name lets QuerySingle find exactly this run's row.
            var method = "test " + Guid.NewGuid().ToString("N");
            var request = new RestRequest("orders", Method.POST).AddParameter("method", "getOrders");
            var response = new RestResponse { Content = "{\"status\":\"SUCCESS\"}", StatusCode = HttpStatusCode.OK };

            RequestResponseLogger.WriteLogEntry(request, response, method, false, true);

            using (var connection = SVDBManager.OpenConnection())
            {
                var row = connection.QuerySingle<(string, string, int)>(
                    "select request, response, status_code from request_response_log where method_name = :method", new { method });
                Assert.Contains("getOrders", row.Item1);
                // The status is stored as the integer 200.
                Assert.Equal(("{\"status\":\"SUCCESS\"}", 200), (row.Item2, row.Item3));
            }
        }
    }
}
