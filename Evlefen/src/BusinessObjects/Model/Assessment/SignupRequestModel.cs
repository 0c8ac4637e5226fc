/*
 * Builds the signup request sent once the questionnaire is done: evlefenl details, consent flags,
 * promo and referral codes, the client IP address and a Dataset list that replays each question id
 * with its answer text and answer id. The referral fields are typed as object, so any JSON value
 * can be sent, and Age has no attribute, so it is written under its own name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Assessment
{
    public class SignupRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "first_name")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "gender")]
        public string Gender { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// A plain string, so this type enforces no date format.
        /// </summary>
        [JsonProperty(PropertyName = "dob")]
        public string Dob { get; set; }

        [JsonProperty(PropertyName = "send_offer")]
        public bool SendOffer { get; set; }


        [JsonProperty(PropertyName = "user_ip_address")]
        public string UserIpAddress { get; set; }


        [JsonProperty(PropertyName = "promocode")]
        public string Promocode { get; set; }


        [JsonProperty(PropertyName = "pr_id")]
        public string PrId { get; set; }


        /// <summary>
        /// Refcode, Refcode1 and Refid are untyped: an assigned value goes out in its own JSON form
        /// and an unset one as null.
        /// </summary>
        [JsonProperty(PropertyName = "refcode")]
        public object Refcode { get; set; }


        [JsonProperty(PropertyName = "refcode1")]
        public object Refcode1 { get; set; }


        [JsonProperty(PropertyName = "refid")]
        public object Refid { get; set; }

        [JsonProperty(PropertyName = "track_analytics")]
        public bool TrackAnalytics { get; set; }

        [JsonProperty(PropertyName = "send_promo_email")]
        public bool SendPromoEmail { get; set; }

        [JsonProperty(PropertyName = "dataset")]
        public List<Dataset> Dataset { get; set; }

        /// <summary>
        /// With no attribute, Json.NET writes this as "Age", beside the "dob" string sent above.
        /// </summary>
        public int Age { get; set; }
    }

    /// <summary>
    /// One answered question in the signup dataset; unlike Answer, both ids are ints, so string ids
    /// must be parsed before they can be stored here.
    /// </summary>
    public class Dataset
    {
        [JsonProperty(PropertyName = "question_id")]
        public int QuestionId { get; set; }

        [JsonProperty(PropertyName = "answer")]
        public string Answer { get; set; }

        [JsonProperty(PropertyName = "question_answer_id")]
        public int QuestionAnswerId { get; set; }
    }
}
