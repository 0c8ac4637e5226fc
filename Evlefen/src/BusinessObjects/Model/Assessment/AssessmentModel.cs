/*
 * Wraps one questionnaire question from the service; the "Data" field is read into QuestionModel,
 * and Json.NET also accepts "data" since it ignores case when reading.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Assessment
{
    public class AssessmentModel : BaseModel
    {
        [JsonProperty(PropertyName = "Data")]
        public QuestionModel QuestionModel { get; set; }
    }
}
