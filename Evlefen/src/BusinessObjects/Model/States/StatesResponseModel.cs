/*
 * States reply whose data holds a list of states, each with an id, name and abbreviation as
 * strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.States
{
    public class StatesResponseModel: BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public StatesData Data { get; set; }
    }

    public class StatesData
    {
        [JsonProperty(PropertyName = "states")]
        public List<State> States { get; set; }
    }

    public class State
    {
        /// <summary>
        /// Kept as a string here, though TrackOrderResponseModel reads s_id as an int.
        /// </summary>
        [JsonProperty(PropertyName = "s_id")]
        public string StateId { get; set; }   

        [JsonProperty(PropertyName = "s_name")]
        public string StateName { get; set; }

        [JsonProperty(PropertyName = "s_abbrv")]
        public string StateAbbreviation { get; set; }
    }
}
