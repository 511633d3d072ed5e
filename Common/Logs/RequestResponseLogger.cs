/*
 * Turns a RestSharp request's parameters and a response's content into one text entry and writes
 * it to the RequestResponseLog logger. WriteLogEntry dispatches to the local writer, the database
 * writer, or both. When neither is chosen, WriteErrorLogEntry still writes an Error-level entry
 * for calls that are null, not 200 OK, or whose content mentions error or warning.
 */
using System;
using System.Linq;
using System.Text;
using RestSharp;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace GALBEVIA.Common.Logs
{
    public static partial class RequestResponseLogger
    {
        /// <summary>
        /// Returns the full path of the first file target whose path contains "RequestResponseLog",
        /// or null if there is none. It throws like GetLogPaths when NLog has no configuration.
        /// </summary>
        public static string DefaultLogDirectory
        {
            get
            {
                return Log.GetLogPaths().Where(logPath => logPath.Contains(Log.LOG_REQUESTRESPONSE)).FirstOrDefault();
            }
        }

        public static void WriteLogEntry(IRestRequest request, IRestResponse response, string methodName, bool logToLocalFile, bool logToDatabase = false)
        {
            bool AnyLogSelected = false;
            if (logToLocalFile)
            {
                WriteLogEntryLocaly(request, response, methodName);
                AnyLogSelected = true;
            }
            if (logToDatabase)
            {
                WriteLogEntryToDB(request, response, methodName);
                AnyLogSelected = true;
            }
            if (!AnyLogSelected)
            {
                WriteErrorLogEntry(request, response, methodName);
            }
        }

        /// <summary>
        /// The text is built on the calling thread, so request and response are read before this
        /// returns, and only the write is queued. logAsError gives Error level; otherwise
        /// RequestResponse gives Info. Both go to the request/response logger.
        /// </summary>
        public static void WriteLogEntryLocaly(IRestRequest request, IRestResponse response, string methodName, bool logAsError = false)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("MethodName : " + methodName);
                if (request != null)
                {
                    sb.AppendLine("Request: " + JsonConvert.SerializeObject(request.Parameters));
                }
                else
                {
                    sb.AppendLine("Request: NULL");
                }
                sb.AppendLine();
                if (response != null && response.Content != null)
                {
                    sb.AppendLine("Response: " + response.Content);
                }
                else
                {
                    sb.AppendLine("Response: NULL");
                }

                Log.LogType logType = logAsError ? Log.LogType.Error : Log.LogType.RequestResponse;
                Task.Factory.StartNew(() =>
                {
                    Log.Write(Log.LOG_REQUESTRESPONSE, sb.ToString(), logType);
                });
            }
            catch (Exception ex)
            {
                // A failure while formatting is sent to the error logger and flushed at once.
                Task.Factory.StartNew(() =>
                {
                    Log.Write(ex, "Nastąpił Wyjątek podczas logowania Requestów/Responsów");
                    Log.Flush();
                });
            }
        }

        private static void WriteErrorLogEntry(IRestRequest request, IRestResponse response, string methodName)
        {
            // The null check comes first so StatusCode and Content are safe to read. For example,
            // a 404 from GetItems is tagged "GetItems STATUSCODE:NotFound COMMUNICATION_ERROR".
            if (response == null || request == null)
            {
                WriteLogEntryLocaly(request, response, methodName + " REQ/RES NULL", true);
                return;
            }
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                WriteLogEntryLocaly(request, response, $"{methodName} STATUSCODE:{response.StatusCode} COMMUNICATION_ERROR", true);
                return;
            }
            if (response.Content != null)
            {
                // This is a case-insensitive substring test on the whole body, so a 200 response
                // containing "Error" anywhere is logged, while other 200 responses write nothing.
                if (response.Content.ToLower().Contains("error") || response.Content.ToLower().Contains("warning"))
                {
                    WriteLogEntryLocaly(request, response, methodName + " RESPONSE WARN/ERROR", true);
                }
            }
        }
    }
}
