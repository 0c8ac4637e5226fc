/*
 * Reply to a billing address edit; its data is an Address.CustomerAddressModel.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Payment
{
    public class EditBillingAddressResponse: BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public Address.CustomerAddressModel Data { get; set; }
    }
}
