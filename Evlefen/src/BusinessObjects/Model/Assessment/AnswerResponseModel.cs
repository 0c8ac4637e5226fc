/*
 * Reads the reply to a posted answer, whose data object holds a response code and the
 * questionnaire progress: section name and index, state, current question number and whether it
 * was the last.
 */
using System;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Assessment
{
    public class AnswerResponseModel : BaseModel
    {
        /// <summary>
        /// Data and ResponseCode have no attribute, so Json.NET matches "data" and "responseCode"
        /// by name, ignoring case when reading.
        /// </summary>
        public AnswerResponseData Data { get; set; }

    }

    public class AnswerResponseData
    {
        public string ResponseCode { get; set; }
        public Progress Progress { get; set; }
    }

    public class Progress
    {
        [JsonProperty(PropertyName = "section_name")]
        public string SectionName { get; set; }

        [JsonProperty(PropertyName = "last_question")]
        public bool LastQuestion { get; set; }


        [JsonProperty(PropertyName = "section_index")]
        public int SectionIndex { get; set; }

        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

        [JsonProperty(PropertyName = "current_question")]
        public int CurrentQuestion { get; set; }
    }
}
