/*
 * Adds a protocol or a supplement to the customer's pack, or removes one: the request names the
 * customer and the protocol and/or supplement (NDC code); the reply gives a message and the pack's
 * new subtotal.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.AddToPack
{
    public class AddRemoveProtocolSuppRequest : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "protocol_id")]
        public string ProtocolId { get; set; }

        [JsonProperty(PropertyName = "ndc_code")]
        public string NdcCode { get; set; }
    }

    public class AddRemoveProtocolSuppResponse : BaseModel
    {
        /// <summary>
        /// Shares the "message" key with the envelope; Json.NET fills this one.
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "subtotal")]
        public double SubTotal { get; set; }
    }
}
