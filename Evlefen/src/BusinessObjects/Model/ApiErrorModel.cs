/*
 * Holds a server error reply: message text and response code, both read as strings.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model
{
    public class ApiErrorModel
    {
        [JsonProperty(PropertyName = "message")]
        public string ResponseMessage { get; set; }

        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }
    }
}
