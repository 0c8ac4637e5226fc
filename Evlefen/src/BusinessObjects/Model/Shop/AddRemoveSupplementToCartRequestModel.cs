/*
 * Shop cart request naming the customer, the product code and a quantity, which is sent as a
 * string.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Shop
{
    public class AddRemoveSupplementToCartRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "ndc_code")]
        public string NdcCode { get; set; }

        [JsonProperty(PropertyName = "quantity")]
        public string Quantity { get; set; }
    }
}
