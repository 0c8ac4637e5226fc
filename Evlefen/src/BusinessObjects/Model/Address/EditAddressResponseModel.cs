/*
 * Reply to saving an address. The outcome is read inside data (its own success flag and status
 * code) together with the message to show.
 */
using System.Net;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Address
{
    public class EditAddressResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public EditAddressData Data { get; set; }
    }

    public class EditAddressData
    {
        [JsonProperty(PropertyName = "success")]
        public bool Success { get; set; }

        [JsonProperty(PropertyName = "StatusCode")]
        public HttpStatusCode StatusCode { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
