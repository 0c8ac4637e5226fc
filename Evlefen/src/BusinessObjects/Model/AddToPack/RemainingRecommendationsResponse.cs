/*
 * Reply listing the recommended protocols not yet in the customer's pack.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.AddToPack
{
    public class RemainingRecommendationsResponse : BaseModel
    {
        [JsonProperty(PropertyName = "protocols")]
        public List<Protocol> Protocols { get; set; }
    }
}
