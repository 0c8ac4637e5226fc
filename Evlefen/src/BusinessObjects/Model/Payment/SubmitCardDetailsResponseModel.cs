/*
 * Card submission reply whose data holds only a message, separate from the inherited message
 * field.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Payment
{
    public class SubmitCardDetailsResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public SubmitCardDetailsResponseData Data { get; set; }
    }

    public class SubmitCardDetailsResponseData
    {
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
