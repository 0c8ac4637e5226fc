/*
 * Reply that fills the landing page: the customer's profile (next ship date as MM/dd/yyyy, autoship
 * flag, names and links), the customer care hours, and which daily packs (AM, noon, PM, night) the
 * customer takes. PackInformation is null when the customer has no pack.
 */
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model;

namespace Evlefen.BusinessObjects
{
    public class LandingPageModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public LandingPageData Data { get; set; }
    }

    public class LandingPageData
    {
        [JsonProperty(PropertyName = "profile_information")]
        public ProfileInformation ProfileInformation { get; set; }

        [JsonProperty(PropertyName = "customer_care_timings")]
        public string CustomerCareTimings { get; set; }

        [JsonProperty(PropertyName = "pack_information")]
        public PackInformation PackInformation { get; set; }
    }

    public class ProfileInformation
    {
        /// <summary>
        /// Always MM/dd/yyyy; the landing page parses it with that exact format.
        /// </summary>
        [JsonProperty(PropertyName = "next_order_ship_date")]
        public string NextOrderShipDate { get; set; }

        [JsonProperty(PropertyName = "autoship")]
        public bool AutoShip { get; set; }

        [JsonProperty(PropertyName = "first_name")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "last_name")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        [JsonProperty(PropertyName = "recommendations_url")]
        public string RecommendationsUrl { get; set; }

        [JsonProperty(PropertyName = "medications_url")]
        public string MedicationsUrl { get; set; }

        [JsonProperty(PropertyName = "brochure_url")]
        public string BrochureUrl { get; set; }
    }

    public class PackInformation
    {
        [JsonProperty(PropertyName = "am")]
        public bool Am { get; set; }

        [JsonProperty(PropertyName = "noon")]
        public bool Noon { get; set; }

        [JsonProperty(PropertyName = "pm")]
        public bool Pm { get; set; }

        [JsonProperty(PropertyName = "night")]
        public bool Night { get; set; }
    }
}
