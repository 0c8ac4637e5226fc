/*
 * Reply to a login and to a forgot-password request. A login reply carries the customer's id, name,
 * links and subscription flags at the top level; a forgot-password reply carries only a message
 * under data.
 */
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model;

namespace Evlefen.BusinessObjects
{
    public class LoginPageModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string C_id { get; set; }

        [JsonProperty(PropertyName = "first_name")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "last_name")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "recommendations_url")]
        public string RecommendationsUrl { get; set; }

        [JsonProperty(PropertyName = "medications_url")]
        public string MedicationsUrl { get; set; }

        [JsonProperty(PropertyName = "brochure_url")]
        public string BrochureUrl { get; set; }

        [JsonProperty(PropertyName = "subscriber")]
        public bool Subscriber { get; set; }

        [JsonProperty(PropertyName = "autoship")]
        public bool AutoShip { get; set; }

        [JsonProperty(PropertyName = "data")]
        public LoginData Data { get; set; }
    }

    public class LoginData
    {
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
