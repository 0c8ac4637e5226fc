/*
 * Shop cart reply whose data carries a second response code and message.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Shop
{
    public class AddRemoveSupplementToCartResponseModel : BaseModel
    {
        /// <summary>
        /// Bound by name alone; Newtonsoft's case-insensitive match links it to a data key.
        /// </summary>
        public AddRemoveToCartResponseData Data { get; set; }
    }

    public class AddRemoveToCartResponseData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
