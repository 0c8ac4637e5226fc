/*
 * Request to add or remove a recommended protocol from the cart, by customer id and protocol id.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Recommendations
{
    public class AddRemoveFromCartRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "protocol_id")]
        public string ProtocolId { get; set; }
    }
}
