/*
 * Store review request carrying the customer id, feedback text and operating system type, plus the
 * inherited BaseModel fields.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.StoreReview
{
    public class SubmitReviewRequestModel : BaseModel
    {
        [JsonProperty("c_id")]
        public string Cid { get; set; }

        [JsonProperty("feedback")]
        public string Feedback { get; set; }

        [JsonProperty("os_type")]
        public string OsType { get; set; }
    }
}
