/*
 * Protocol cart reply whose data holds a response code, a message and the cart subtotal.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Recommendations
{
    public class AddRemoveFromCartResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public CartData Data { get; set; }
    }

    public class CartData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Read as a double, unlike the string totals in RecommendationsData, so a non-numeric
        /// sub_total makes deserialization throw.
        /// </summary>
        [JsonProperty(PropertyName = "sub_total")]
        public double Subtotal { get; set; }
    }
}
