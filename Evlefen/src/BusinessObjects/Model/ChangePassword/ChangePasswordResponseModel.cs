/*
 * Reads the service's reply to a password change: the outer model, built on BaseModel, holds a
 * data object whose response code and message report how the change went.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.ChangePassword
{
    public class ChangePasswordResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public ChangePassData Data { get; set; }
    }

    public class ChangePassData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
