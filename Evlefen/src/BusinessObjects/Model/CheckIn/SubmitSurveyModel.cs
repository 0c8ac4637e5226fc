/*
 * Models a check-in survey submission: the customer id, the survey group id, a date string and one
 * question-and-answer pair per reply. The "data" key is read into an ApiErrorModel.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evlefen.BusinessObjects.Model.CheckIn
{
    public class SubmitSurveyModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }
        [JsonProperty(PropertyName = "group_id")]
        public string GroupId { get; set; }
        [JsonProperty(PropertyName = "answers")]
        public List<Answer> Answers { get; set; }
        [JsonProperty(PropertyName = "checkin_date")]
        public string CheckinSubmitDate { get; set; }
        [JsonProperty(PropertyName = "data")]
        public ApiErrorModel Data { get; set; }
        [JsonProperty(PropertyName = "apiversion")]
        public int ApiVersion { get; set; }
    }

    public class Answer
    {
        [JsonProperty(PropertyName = "question_id")]
        public string QuestionId { get; set; }
        /// <summary>
        /// Every answer is a string whatever the question's input type, so any reply, rating or
        /// choice, must be turned into text first.
        /// </summary>
        [JsonProperty(PropertyName = "answer_value")]
        public string AnswerValue { get; set; }
    }
}
