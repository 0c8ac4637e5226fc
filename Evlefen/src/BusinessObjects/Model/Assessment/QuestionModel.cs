/*
 * Describes one questionnaire question as sent by the service: its id, text, input type, icons,
 * help and advice texts, analytics tag, group, and its place in the sequence. AnswerOptions
 * carries the selectable answers, each an AnswerOption that works out its own images for display.
 * FirstQuestion, LastQuestion, CurrentSequence and TotalCount tell the app where this question
 * sits in the run.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Assessment
{
    public class QuestionModel : BaseModel
    {
        /// <summary>
        /// An int here, while AnswerRequestModel sends question_id as a string and Dataset as an
        /// int.
        /// </summary>
        [JsonProperty(PropertyName = "question_id")]
        public int QuestionId { get; set; }


        [JsonProperty(PropertyName = "question_desc")]
        public string QuestionDesc { get; set; }


        [JsonProperty(PropertyName = "question_input_type")]
        public string QuestionInputType { get; set; }

        [JsonProperty(PropertyName = "question_icon")]
        public string QuestionIcon { get; set; }

        [JsonProperty(PropertyName = "question_icon_animation")]
        public string QuestionIconAnimation { get; set; }


        /// <summary>
        /// Maps to "answer_information", the same JSON key AnswerOption uses for an option's own
        /// help text.
        /// </summary>
        [JsonProperty(PropertyName = "answer_information")]
        public string QuestionInformation { get; set; }


        [JsonProperty(PropertyName = "sage_advise")]
        public string SageAdvise { get; set; }


        [JsonProperty(PropertyName = "analytics_tag")]
        public string AnalyticsTag { get; set; }


        [JsonProperty(PropertyName = "first_question")]
        public bool FirstQuestion { get; set; }


        [JsonProperty(PropertyName = "last_question")]
        public bool LastQuestion { get; set; }


        /// <summary>
        /// Being float, a ratio of the two such as 3f / 12f gives 0.25, where int division of 3 by
        /// 12 would give 0.
        /// </summary>
        [JsonProperty(PropertyName = "current_sequence")]
        public float CurrentSequence { get; set; }


        [JsonProperty(PropertyName = "total_count")]
        public float TotalCount { get; set; }

        [JsonProperty(PropertyName = "group")]
        public string Group { get; set; }

        [JsonProperty(PropertyName = "group_name")]
        public string GroupName { get; set; }

        /// <summary>
        /// Stays null when the service sends no answer_options.
        /// </summary>
        [JsonProperty(PropertyName = "answer_options")]
        public List<AnswerOption> AnswerOptions { get; set; }
    }
}
