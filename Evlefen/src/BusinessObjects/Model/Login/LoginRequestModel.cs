/*
 * Carries the email, password and integer API version sent on login, serialized under lowercase
 * JSON keys.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Login
{
    public class LoginRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }
		
		[JsonProperty(PropertyName = "apiversion")]
		public int ApiVersion { get; set; }
    }
}
