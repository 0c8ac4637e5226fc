/*
 * Carries everything the place-order call sends: payment card fields, the customer id, coupon
 * codes, price totals and several switches, each written under the JSON key named in its
 * attribute. The class holds no logic, and Newtonsoft.Json turns the values callers fill in into
 * the request body.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Checkout.PlaceOrder
{
    public class PlaceOrderRequestModel : BaseModel
    {
        [JsonProperty(PropertyName = "create_profile")]
        public bool CreateProfile { get; set; }
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }
        [JsonProperty(PropertyName = "cardnumber")]
        public string CardNumber { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        [JsonProperty(PropertyName = "expirationdate")]
        public string ExpirationDate { get; set; }
        [JsonProperty(PropertyName = "cardcode")]
        public string CardCode { get; set; }
        /// <summary>
        /// Money values such as shipping, subtotal, discount, tax and total are strings, so they go
        /// out as JSON strings exactly as the caller formatted them; nothing here parses them or
        /// checks that they add up.
        /// </summary>
        [JsonProperty(PropertyName = "shippingamount")]
        public string ShippingAmount { get; set; }
        [JsonProperty(PropertyName = "user_ip_address")]
        public string UserIpAddress { get; set; }
        /// <summary>
        /// These two switches are ints and go out as JSON numbers, unlike the bool switches around
        /// them.
        /// </summary>
        [JsonProperty(PropertyName = "subscription_flag")]
        public int SubscriptionFlag { get; set; }
        [JsonProperty(PropertyName = "dutiesFlag")]
        public int DutiesFlag { get; set; }
        [JsonProperty(PropertyName = "scouponcode")]
        public object Scouponcode { get; set; }
        [JsonProperty(PropertyName = "paymentMethod")]
        public string PaymentMethod { get; set; }
        [JsonProperty(PropertyName = "couponcode")]
        public string CouponCode { get; set; }
        [JsonProperty(PropertyName = "abtasty_intlship")]
        public object AbtastyIntlship { get; set; }
        [JsonProperty(PropertyName = "send_doctor_copy")]
        public bool SendDoctorCopy { get; set; }
        [JsonProperty(PropertyName = "subTotal")]
        public string SubTotal { get; set; }
        [JsonProperty(PropertyName = "discount")]
        public string Discount { get; set; }
        [JsonProperty(PropertyName = "tax")]
        public string Tax { get; set; }
        [JsonProperty(PropertyName = "total")]
        public string Total { get; set; }
    }
}
