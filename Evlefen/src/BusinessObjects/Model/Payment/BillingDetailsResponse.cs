/*
 * Billing reply whose data extends Address.CustomerAddressModel with the saved card details under
 * carddetails.
 */
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model.Checkout.OrderConfirmation;

namespace Evlefen.BusinessObjects.Model.Payment
{
    public class BillingDetailsResponse : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public BillingData BillingData { get; set; }
    }

    public class BillingData: Address.CustomerAddressModel
    {
        [JsonProperty(PropertyName = "carddetails")]
        public CardDetails CardDetails { get; set; }
    }
}
