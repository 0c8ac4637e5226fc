/*
 * Reads the service's answer to the advisor check made before or during the questionnaire. The
 * reply's data object holds a response code and message, the customer id and first name, boolean
 * flags for a past advisor session, a gender match and a web redirect, texts for a title and two
 * buttons, and the highest question id reached.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Assessment
{
    public class AdvisorCheckResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public AdvisorCheckData AdvisorCheckData { get; set; }
    }

    public class AdvisorCheckData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty(PropertyName = "taken_advisor")]
        public bool TakenAdvisor { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }


        /// <summary>
        /// Json.NET leaves a bool false when its field is absent, so a missing gender_match,
        /// taken_advisor or redirect_web reads as false.
        /// </summary>
        [JsonProperty(PropertyName = "gender_match")]
        public bool GenderMatch { get; set; }


        [JsonProperty(PropertyName = "redirect_web")]
        public bool RedirectWeb { get; set; }


        [JsonProperty(PropertyName = "gender")]
        public string Gender { get; set; }


        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }


        [JsonProperty(PropertyName = "yes_button")]
        public string YesButton { get; set; }


        [JsonProperty(PropertyName = "no_button")]
        public string NoButton { get; set; }

        [JsonProperty(PropertyName = "first_name")]
        public string FirstName { get; set; }

        /// <summary>
        /// Nullable, so a missing or null max_question_id stays null and is not confused with a
        /// real id of 0.
        /// </summary>
        [JsonProperty(PropertyName = "max_question_id")]
        public int? MaxQuestionId { get; set; }
    }

}
