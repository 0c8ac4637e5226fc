/*
 * Carries a customer's id together with the current and the new password to the service, each
 * written under the JSON name given on its property.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.ChangePassword
{
    public class ChangePasswordRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "oldpassword")]
        public string OldPassword { get; set; }

        [JsonProperty(PropertyName = "newpassword")]
        public string NewPassword { get; set; }
    }
}
