/*
 * Sends the customer id with a flag that switches automatic shipping on or off, written as "c_id"
 * and "autoship".
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Autoship
{
    public class AutoShipRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "autoship")]
        public bool Autoship { get; set; }
    }
}
