/*
 * Reads the order confirmation returned after checkout. The payload under "data" repeats the
 * transaction id and customer id. It adds shipping and billing addresses, card details and the
 * list of ordered items. It also breaks the price into subtotal, discounts, shipping, taxes,
 * duties, gift card and grand total. Every amount arrives as a string, so a caller that shows or
 * sums them must format or parse them itself.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model.Address;
using Evlefen.BusinessObjects.Model.Checkout.PlaceOrder;

namespace Evlefen.BusinessObjects.Model.Checkout.OrderConfirmation
{
    public class OrderConfirmationResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public OrderConfirmationResponseData OrderConfirmationResponse { get; set; }
    }

    public class OrderConfirmationResponseData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }
        [JsonProperty(PropertyName = "transaction_id")]
        public string TransactionId { get; set; }
        [JsonProperty(PropertyName = "pre_order_number")]
        public string PreOrderNumber { get; set; }
        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }
        /// <summary>
        /// Shipping and billing addresses share the CustomerAddressModel type, so each is read as a
        /// separate object of the same shape.
        /// </summary>
        [JsonProperty(PropertyName = "shipaddress")]
        public CustomerAddressModel ShippingAddress { get; set; }
        [JsonProperty(PropertyName = "billaddress")]
        public CustomerAddressModel BillingAddress { get; set; }
        [JsonProperty(PropertyName = "carddetails")]
        public CardDetails CardDetails { get; set; }
        /// <summary>
        /// Each element of the "orderdetails" array becomes one CartProtocols entry; if the key is
        /// absent, the list stays null rather than empty.
        /// </summary>
        [JsonProperty(PropertyName = "orderdetails")]
        public List<CartProtocols> OrderDetails { get; set; }
        [JsonProperty(PropertyName = "subtotal")]
        public string SubTotal { get; set; }
        [JsonProperty(PropertyName = "discounttype")]
        public string DiscountType { get; set; }
        [JsonProperty(PropertyName = "discountrate")]
        public string DiscountRate { get; set; }
        [JsonProperty(PropertyName = "discountamount")]
        public string DiscountAmount { get; set; }
        [JsonProperty(PropertyName = "referraldiscount")]
        public string ReferralDiscount { get; set; }
        [JsonProperty(PropertyName = "shipping")]
        public string Shipping { get; set; }
        [JsonProperty(PropertyName = "taxamount")]
        public string TaxAmount { get; set; }
        [JsonProperty(PropertyName = "duties_amount")]
        public string DutiesAmount { get; set; }
        [JsonProperty(PropertyName = "vat_amount")]
        public string VatAmount { get; set; }
        [JsonProperty(PropertyName = "international_taxes")]
        public string InternationalTaxes { get; set; }
        [JsonProperty(PropertyName = "taxrate")]
        public string TaxRate { get; set; }
        [JsonProperty(PropertyName = "gift_card_amount")]
        public string GiftCardAmount { get; set; }
        /// <summary>
        /// The grand total is read as its own value; nothing here derives it from the parts above.
        /// </summary>
        [JsonProperty(PropertyName = "grandtotal")]
        public string GrandTotal { get; set; }
    }

    /// <summary>
    /// Holds the card details as the server returns them; all three values are kept as plain
    /// strings, and the expiry is not parsed.
    /// </summary>
    public class CardDetails
    {
        [JsonProperty(PropertyName = "cardnumber")]
        public string CardNumber { get; set; }
        [JsonProperty(PropertyName = "cardtype")]
        public string CardType { get; set; }
        [JsonProperty(PropertyName = "expirationdate")]
        public string ExpirationDate { get; set; }
    }
}
