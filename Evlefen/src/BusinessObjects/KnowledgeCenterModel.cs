/*
 * Reply listing protocols from the knowledge center or from the recommendation engine; each
 * protocol carries its pills.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model;

namespace Evlefen.BusinessObjects
{
    public class KnowledgeCenterModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public KnowledgeCenterData Data { get; set; }
    }

    public class KnowledgeCenterData
    {
        [JsonProperty(PropertyName = "protocols")]
        public List<Protocol> Protocols { get; set; }
    }
}
