/*
 * Serves both directions of a cancellation: the customer id, the chosen reason and a comment are
 * written to the service, and the same type receives the success flag and a data object with a
 * response code and message.
 */
using System.Net;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Cancellation
{
    public class SubmitCancellationReasonsModel
    {
        /// <summary>
        /// Has no attribute, so Json.NET reads and writes it under the name StatusCode.
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }
        [JsonProperty(PropertyName = "success")]
        public bool Success { get; set; }
        [JsonProperty(PropertyName = "data")]
        public ResponseData ResponseData { get; set; }


        [JsonProperty(PropertyName = "c_id")]
        public string CustomerId { get; set; }
        /// <summary>
        /// A single string under "reason", so more than one reason has to be packed into this one
        /// value.
        /// </summary>
        [JsonProperty(PropertyName = "reason")]
        public string Reasons { get; set; }

        [JsonProperty(PropertyName = "comment")]
        public string Comments { get; set; }
    }

    public class ResponseData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
