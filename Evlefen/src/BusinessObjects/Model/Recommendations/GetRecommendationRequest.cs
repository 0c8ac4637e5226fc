/*
 * Recommendations request carrying the customer id and an integer channel sent as chn.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Recommendations
{
    public class GetRecommendationRequest : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "chn")]
        public int Channel { get; set; }
    }
}
