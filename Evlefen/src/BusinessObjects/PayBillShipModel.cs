/*
 * Reply with the customer's shipping address, saved card and autoship state, shown on the account
 * and payment pages.
 */
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.Address;
using Evlefen.BusinessObjects.Model.Checkout.OrderConfirmation;

namespace Evlefen.BusinessObjects
{
    public class PayBillShipModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public PayBillShipData Data { get; set; }
    }

    public class PayBillShipData
    {
        [JsonProperty(PropertyName = "shipping")]
        public CustomerAddressModel Shipping { get; set; }

        [JsonProperty(PropertyName = "carddetails")]
        public CardDetails Carddetails { get; set; }

        /// <summary>
        /// Null when the server does not say; callers treat null like false.
        /// </summary>
        [JsonProperty(PropertyName = "autoship")]
        public bool? AutoShip { get; set; }
    }
}
