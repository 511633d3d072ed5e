/*
 * NoConfigLoadedRespose is a hand-built IRestResponse returned when no BaseLinker config is
 * loaded, so callers get an ordinary response object without any network call. Its body is a
 * serialized ResponseError, the same shape ResponseError parses from real error replies, so
 * HandleErrorResponse reports it through its error-code branch.
 */
using Newtonsoft.Json;
using GALBEVIA.Integrations.BaseLinker.Interface;
using RestSharp;
using System;
using System.Collections.Generic;

namespace GALBEVIA.Integrations.BaseLinker.Responses
{
    internal class NoConfigLoadedRespose : IRestResponse
    {
        public IRestRequest Request { get; set; }

        public string ContentType { get; set; }

        public long ContentLength { get; set; }

        public string ContentEncoding { get; set; }

        public string Content { get; set; }

        public System.Net.HttpStatusCode StatusCode { get; set; }

        public string StatusDescription { get; set; }

        public byte[] RawBytes { get; set; }

        public Uri ResponseUri { get; set; }

        public string Server { get; set; }

        /// <summary>
        /// Each read builds a new empty list, so items added to it are not kept.
        /// </summary>
        IList<RestResponseCookie> IRestResponse.Cookies => new List<RestResponseCookie>();

        IList<Parameter> IRestResponse.Headers => new List<Parameter>();

        public ResponseStatus ResponseStatus { get; set; }

        public string ErrorMessage { get; set; }

        public Exception ErrorException { get; set; }

        public bool IsSuccessful { get; set; }

        public Version ProtocolVersion { get; set; }

        private string STR_NO_CONFIG_FOUND = "Nie odnaleziono konfiguracji BaseLinker-a. \r\n Załadowano domyślne ustawienia.";

        /// <summary>
        /// Only Content is set; StatusCode stays 0, ResponseStatus keeps its default and
        /// IsSuccessful is false.
        /// </summary>
        public NoConfigLoadedRespose()
        {
            var error = new ResponseError
            {
                error_code = "NO_CONFIG_FILE",
                status = "ERROR",
                error_message = STR_NO_CONFIG_FOUND??""
            };
            Content = JsonConvert.SerializeObject(error);
        }
       
    }
    public class ResponseError
    {
        public string status { get; set; }
        public string error_code { get; set; }
        public string error_message { get; set; }
     
        /// <summary>
        /// Parses raw content; yields null when the content is empty.
        /// </summary>
        public static implicit operator ResponseError(string responseContent)
        {
            return JsonConvert.DeserializeObject<ResponseError>(responseContent);
        }
    }
}
