/*
 * Request body for deleting an account, sending the customer id as c_id and an authcode string.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.DeleteAccount
{
    public class DeleteAccRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "authcode")]
        public string AuthCode { get; set; }
    }
}
