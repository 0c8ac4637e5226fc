/*
 * Reads the place-order reply, whose payload under "data" holds a response code, a message and a
 * transaction id.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Checkout.PlaceOrder
{
    public class PlaceOrderResponseModel : BaseModel
    {
        /// <summary>
        /// This is a public field rather than a property, and Newtonsoft.Json still fills it
        /// because of the attribute.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public PlaceOrderResponseData placeOrderResponseData;
    }

    public class PlaceOrderResponseData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
        [JsonProperty(PropertyName = "transaction_id")]
        public string TransactionId { get; set; }
    }
}
