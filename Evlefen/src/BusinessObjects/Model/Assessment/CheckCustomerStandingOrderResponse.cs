/*
 * Reads the reply to the standing-order check for a customer: a data object, matched by name,
 * holding a response code and a message.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Assessment
{
    public class CheckCustomerStandingOrderResponse : BaseModel
    {
        public CheckCustomerStandingOrderResponseData Data { get; set; }
    }
    public class CheckCustomerStandingOrderResponseData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
