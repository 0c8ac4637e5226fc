/*
 * Models the create-account call made during checkout. The request sends the customer id, email,
 * password with its confirmation and three switches, and the reply's "data" holds a response code
 * and a message.
 */
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Checkout.CreateAccount
{
    public class CreateAccountRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }
        /// <summary>
        /// Both password fields go out as entered; nothing in this class compares them.
        /// </summary>
        [JsonProperty(PropertyName = "confirmPassword")]
        public string ConfirmPassword { get; set; }
        [JsonProperty(PropertyName = "userLog")]
        public bool UserLog { get; set; }
        [JsonProperty(PropertyName = "isMarketplace")]
        public bool IsMarketplace { get; set; }
        [JsonProperty(PropertyName = "process")]
        public bool Process { get; set; }

    }

    /// <summary>
    /// Wraps the reply payload found under "data".
    /// </summary>
    public class CreateAccountResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public CreateAccountResponseData CreateAccountData { get; set; }
    }

    public class CreateAccountResponseData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
