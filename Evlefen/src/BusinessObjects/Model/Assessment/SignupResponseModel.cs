/*
 * Reads the signup reply: a response code and message, promocodes, the new customer id and the
 * session token and id for later calls.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Assessment
{
    public class SignupResponseModel : BaseModel
    {
        public SignupResponseData Data { get; set; }
    }

    public class SignupResponseData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "promocode")]
        public string Promocode { get; set; }


        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "session_token")]
        public string SessionToken { get; set; }

        /// <summary>
        /// An int, so a missing session_id reads as 0.
        /// </summary>
        [JsonProperty(PropertyName = "session_id")]
        public int SessionId { get; set; }

        [JsonProperty(PropertyName = "app_promocode")]
        public string AppPromocode { get; set; }
    }
}
