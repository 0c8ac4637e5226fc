/*
 * Request and reply for changing the next order: a new date (MM/dd/yyyy) goes out, and the reply,
 * whose Status is "Success" when it worked, carries a message and, after a cancel or restart, the
 * date the next order will be processed.
 */
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model;

namespace Evlefen.BusinessObjects
{
    public class ScheduleModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public ScheduleData Data { get; set; }
    }

    public class ScheduleData
    {
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "next_processed_date")]
        public string NextProcessedDate { get; set; }
    }

    public class ScheduleChangeRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "next_order_date")]
        public string NextOrderDate { get; set; }
    }
}
