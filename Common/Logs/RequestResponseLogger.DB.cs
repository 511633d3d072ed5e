using System;
using Dapper;
using Newtonsoft.Json;
using RestSharp;
using SelroTro.MotoDB;

namespace GALBEVIA.Common.Logs
{
    public static partial class RequestResponseLogger
    {
        /// <summary>
        /// Stores the exchange in the request_response_log table; like the file log, a failure is
        /// written to the error logger and never thrown to the caller.
        /// </summary>
        public static void WriteLogEntryToDB(IRestRequest request, IRestResponse response, string methodName)
        {
            try
            {
                using (var connection = SVDBManager.OpenConnection())
                {
                    connection.Execute(@"insert into mbiz.request_response_log (method_name, request, response, status_code)
                                         values (:methodName, :request, :response, :statusCode)",
                        new
                        {
                            methodName,
                            request = request != null ? JsonConvert.SerializeObject(request.Parameters) : null,
                            response = response?.Content,
                            statusCode = (int?)response?.StatusCode
                        });
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, "Nastąpił Wyjątek podczas zapisu Requestów/Responsów do bazy");
                Log.Flush();
            }
        }
    }
}
