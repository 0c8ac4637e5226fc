/*
 * Check-in reply whose data holds a list of survey groups, each an id and a name; the property
 * names serve as the JSON keys.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model
{
    public class CheckInModel : BaseModel
    {
        public string responseCode { get; set; }
        public Data data { get; set; }
    }

    public class SurveyGroup
    {
        public string group_id { get; set; }
        public string group_name { get; set; }
    }

    public class Data
    {
        public List<SurveyGroup> survey_groups { get; set; }
    }
}
