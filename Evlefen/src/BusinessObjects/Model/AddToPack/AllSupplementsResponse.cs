/*
 * Reply listing every supplement a customer may add to a pack, each with its price, unique id (the
 * NDC code) and the category names it belongs to.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.AddToPack
{
    public class AllSupplementsResponse : BaseModel
    {
        [JsonProperty(PropertyName = "supplements")]
        public List<Supplement> Supplements { get; set; }
    }

    public class Supplement
    {
        [JsonProperty(PropertyName = "productname")]
        public string ProductName { get; set; }

        [JsonProperty(PropertyName = "price")]
        public string Price { get; set; }

        [JsonProperty(PropertyName = "uniqueid")]
        public string UniqueId { get; set; }

        [JsonProperty(PropertyName = "categories")]
        public List<string> Categories { get; set; }
    }
}
