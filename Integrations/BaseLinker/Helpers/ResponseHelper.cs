/*
 * Turns a failed or warning BaseLinker reply into one log text, stamped with local time.
 */
using GALBEVIA.Integrations.BaseLinker.Responses;
using GALBEVIA.Integrations.BaseLinker.Responses.Products;
using RestSharp;
using System;
using System.Linq;
using System.Text;

namespace GALBEVIA.Integrations.BaseLinker.Helpers
{
    public static class ResponseHelper
    {
        public static string HandleErrorResponse(IRestResponse errorResponse)
        {
            // The implicit operator deserializes the body; a null result, as from empty content,
            // takes the else branch, which reports the transport exception type and message
            // instead.
            var responseError = (ResponseError)errorResponse.Content;

            var sb = new StringBuilder();

            if (responseError != null)
            {
                sb.Append($"{DateTime.Now} {responseError.error_code} : {responseError.error_message}");
            }
            else
            {
                sb.Append($"{DateTime.Now} Exception:{ errorResponse.ErrorException.GetType().ToString()} , Message:{errorResponse.ErrorMessage}");
            }

            return sb.ToString();
        }

        public static string HandleWarningResponse(Warnings warning)
        {
            var sb = new StringBuilder();

            // Append, not AppendLine, so the first image warning follows the header on the same
            // line: Images {"x":"y"} gives "<time> Ostrzeżenie :x : y" plus a newline.
            sb.Append($"{DateTime.Now} Ostrzeżenie :");

            foreach (var image in warning.Images)
            {
                sb.AppendLine(image.Key + " : " + image.Value);
            }

            return sb.ToString();
        }

        public static string HandleCommunicationError(IRestResponse communicationError)
        {
            // Builds four lines: header, HTTP status code with description, exception, message.
            var sb = new StringBuilder();

            sb.AppendLine("Błąd komunikacji z BaseLinker-em :");
            sb.AppendLine($"StatusCode={communicationError.StatusCode}, Description={communicationError.StatusDescription}");
            sb.AppendLine($"ErrorException={communicationError.ErrorException}");
            sb.AppendLine("ErrorMessage=" + communicationError.ErrorMessage);

            return sb.ToString();
        }
    }
}
