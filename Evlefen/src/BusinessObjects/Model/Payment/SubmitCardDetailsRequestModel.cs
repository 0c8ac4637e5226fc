/*
 * Request sending a customer's card name, number, expiry and code, all as strings, under the
 * customer id.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Payment
{
    public class SubmitCardDetailsRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "cardName")]
        public string CardName { get; set; }

        [JsonProperty(PropertyName = "cardNumber")]
        public string CardNumber { get; set; }

        /// <summary>
        /// The expiry is a free-form string; no format is set or checked here.
        /// </summary>
        [JsonProperty(PropertyName = "expirationDate")]
        public string ExpirationDate { get; set; }

        [JsonProperty(PropertyName = "cardCode")]
        public string CardCode { get; set; }
    }
}
