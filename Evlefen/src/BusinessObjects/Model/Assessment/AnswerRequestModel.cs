/*
 * Builds the body that posts one question's answers to the service: the customer id, gender and
 * question id, the chosen answers as pairs of answer id and answer text, a numeric chn value and
 * an untyped cbd_abtasty value.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Assessment
{
    public class AnswerRequestModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "gender")]
        public string Gender { get; set; }

        [JsonProperty(PropertyName = "question_id")]
        public string QuestionId { get; set; }

        [JsonProperty(PropertyName = "answers")]
        public List<Answer> Answers { get; set; }

        /// <summary>
        /// An int that is never assigned is sent as 0.
        /// </summary>
        [JsonProperty(PropertyName = "chn")]
        public int Chn { get; set; }

        /// <summary>
        /// Typed as object, so whatever is assigned is written in its own JSON form, and an unset
        /// value is written as null under Json.NET's default settings.
        /// </summary>
        [JsonProperty(PropertyName = "cbd_abtasty")]
        public object Cbd_abtasty { get; set; }
    }

    /// <summary>
    /// One chosen option; both fields are strings here, while Dataset carries the answer id as an
    /// int.
    /// </summary>
    public class Answer
    {
        [JsonProperty(PropertyName = "question_answer_id")]
        public string QuestionAnswerId { get; set; }

        [JsonProperty(PropertyName = "answer")]
        public string ActualAnswer { get; set; }
    }
}
