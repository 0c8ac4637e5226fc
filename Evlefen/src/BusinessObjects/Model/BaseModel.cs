/*
 * Shared envelope that every request and reply model here inherits, carrying success, status, HTTP
 * status code, message and response code.
 */
using System.Net;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model
{
    public class BaseModel
    {
        [JsonProperty(PropertyName = "success")]
        public bool Success { get; set; }

        [JsonProperty(PropertyName = "Status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "StatusCode")]
        public HttpStatusCode StatusCode { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string ResponseMessage { get; set; }

        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        /// <summary>
        /// Defaults to "App", so each request built from a derived model reports source as App
        /// unless the caller overwrites it.
        /// </summary>
        [JsonProperty(PropertyName = "source")]
        public string ApiSource { get; set; } = "App";
    }
}
