/*
 * Request carrying only the customer id, plus the inherited BaseModel fields.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Recommendations
{
    public class ChangeNextOrderRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }
    }
}
