/*
 * Medications reply whose data wraps a list of Medication items under the medications key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Medications
{
    public class MedicationsResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public MedicationsResponseData Data { get; set; }
    }

    public class MedicationsResponseData
    {
        [JsonProperty(PropertyName = "medications")]
        public List<Medication> Medications { get; set; }
    }
}
