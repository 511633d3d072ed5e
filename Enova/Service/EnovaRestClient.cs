/*
 * Calls HTTP endpoints of a payments API through one RestSharp client, and each method sets its
 * BaseUrl before sending a request. LoginApiEnovaPayments obtains a bearer token and stores it in
 * _token. FetchEnovaDocumentPayments and LogoutApiEnovaPayments send that stored token, so a login
 * must first succeed on the same instance. FetchContractorFiks works on its own, sending a GET
 * without authorization to a full address. Failures are logged through _svLog.ZapiszBlad and
 * reported by a false or null return, or by an exception in FetchContractorFiks.
 */
using System;
using System.Net;
using RestSharp;
using SelroTro.MotoDB;
using GALBEVIA.Enova.Repository.Models;
using Newtonsoft.Json;
using GALBEVIA.Enova.Repository.RabbitModels;

namespace GALBEVIA.Enova.Service
{
    /// <summary>
    /// Deserialization target for the login response; only Token is read.
    /// </summary>
    public class EnovaLoginToken
    {
        public string Token { get; set; }
    }

    internal class EnovaRestClient
    {
        /// <summary>
        /// Bearer token from the last successful login. It is null until then and is left unchanged
        /// by a failed login or by a logout.
        /// </summary>
        private string _token;
        /// <summary>
        /// Shared by every method, and each call overwrites BaseUrl, so calls on one instance must
        /// not overlap.
        /// </summary>
        private readonly RestClient _restClient;
        private readonly SVLog _svLog;

        public EnovaRestClient()
        {
            _restClient = new RestClient();
            _svLog = new SVLog();
        }

        internal string FetchContractorFiks(string getFiksAddress)
        {
            _restClient.BaseUrl = new Uri(getFiksAddress);
            var request = new RestRequest(Method.GET);
            var response = _restClient.Execute(request);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                // A JSON string body such as "12345", with its quotes, comes back as 12345. Only
                // quote characters at either end are removed.
                return response.Content.Trim('\"');
            }

            throw new Exception("Wystąpił błąd podczas próby pobrania numeru fiks dla kontrahenta. " + response.ErrorMessage);
        }

        internal Boolean LoginApiEnovaPayments(string apiURL, string authToken)
        {
            // Plain string concatenation, so apiURL must end with a slash. Without it,
            // "api/LoginApi" is joined directly onto the last path segment.
            _restClient.BaseUrl = new Uri(apiURL + "api/LoginApi");
            var request = new RestRequest(Method.POST);
            request.AddHeader("Authorization", "Bearer " + authToken);
            var response = _restClient.Execute<EnovaLoginToken>(request);
            
            if (response.StatusCode != HttpStatusCode.OK)
            {
                _svLog.ZapiszBlad(
                    "LoginApiEnovaPayments",
                    $"Błąd podczas próby logowania do API eNova. Kod błędu: {response.StatusDescription}. Treść błędu: {response.ErrorMessage}.",
                    new Exception());
                return false;
            }

            // Reached only on HTTP 200, so a failed login keeps any earlier token.
            _token = response.Data.Token;
            return true;
        }

        internal EnovaPayment FetchEnovaDocumentPayments(string apiURL, PaymentData data)
        {
            _restClient.BaseUrl = new Uri(apiURL);
            // data.Url is a resource path resolved against apiURL as the base address.
            var request = new RestRequest(data.Url, Method.GET);
            request.AddHeader("Authorization", "Bearer " + _token);
            var response = _restClient.Execute(request);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                _svLog.ZapiszBlad(
                    "FetchEnovaDocumentPayments",
                    $"Błąd podczas pobierania dokumentu rozliczenia z API eNova dla dokumentu {data.InvoiceNumber}. Treść błędu: {response.ErrorMessage}.",
                    new Exception());
                return null;
            }

            EnovaPayment result = JsonConvert.DeserializeObject<EnovaPayment>(response.Content);
            // A failure can show up at two levels: HTTP 200 can still carry a failing body. For
            // example, ReturnCode 404 gives null, while ReturnCode 200 through 299 is accepted.
            if (result.ReturnCode < 200 || result.ReturnCode >= 300)
            {
                _svLog.ZapiszBlad(
                    "FetchEnovaDocumentPayments",
                    $"Błąd podczas pobierania danych z API eNova dla dokumentu {data.InvoiceNumber}: {result.ReturnCode} {result.DocumentSymbol}",
                    new Exception());
                return null;
            }

            _svLog.ZapiszBlad(
                "FetchEnovaDocumentPayments",
                $"Pobrano dane z API eNova dla dokumentu {data.InvoiceNumber}.",
                new Exception(response.Content));
            return result;
        }

        internal void LogoutApiEnovaPayments(string apiURL)
        {
            _restClient.BaseUrl = new Uri(apiURL + "api/LogoutApi");
            var request = new RestRequest(Method.POST);
            request.AddHeader("Authorization", "Bearer " + _token);
            var response = _restClient.Execute(request);

            // A failed logout is only logged and never thrown, and _token is kept either way.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                _svLog.ZapiszBlad(
                    "LogoutApiEnovaPayments",
                    $"Błąd podczas próby wylogowania z API eNova. Kod błędu: {response.StatusDescription}. Treść błędu: {response.ErrorMessage}.",
                    new Exception());
            }
        }
    }
}
