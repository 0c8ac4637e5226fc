/*
 * Reply describing one past order: its protocols and the price breakdown. Amounts are bare numbers
 * sent as strings (for example "0.00"), which the order page parses.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model;

namespace Evlefen.BusinessObjects
{
    /// <summary>
    /// Response whose order details sit under the JSON key data.
    /// </summary>
    public class CurrentOrderModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public CurrentOrderData Data { get; set; }
    }

    /// <summary>
    /// Every field is kept as the string sent, including the order date, so any parsing of dates or
    /// amounts is left to the reader.
    /// </summary>
    public class CurrentOrderData
    {
        /// <summary>
        /// One entry per protocol in the order. Json.NET leaves this null when the reply omits the
        /// key.
        /// </summary>
        [JsonProperty(PropertyName = "protocols")]
        public List<Protocol> Protocols { get; set; }

        [JsonProperty(PropertyName = "order_date")]
        public string OrderDate { get; set; }

        [JsonProperty(PropertyName = "order_no")]
        public string OrderNo { get; set; }

        /// <summary>
        /// The breakdown fields map one to one onto snake_case keys. Nothing is computed here, so
        /// totals such as GrandTotal are used exactly as sent.
        /// </summary>
        [JsonProperty(PropertyName = "subtotal")]
        public string SubTotal { get; set; }

        [JsonProperty(PropertyName = "shipping")]
        public string Shipping { get; set; }

        [JsonProperty(PropertyName = "tax_amount")]
        public string TaxAmount { get; set; }

        [JsonProperty(PropertyName = "grand_total")]
        public string GrandTotal { get; set; }

        [JsonProperty(PropertyName = "discount_amount")]
        public string DiscountAmount { get; set; }

        /// <summary>
        /// DiscountRate and DiscountAmount arrive as separate strings, and neither is derived from
        /// the other here.
        /// </summary>
        [JsonProperty(PropertyName = "discount_rate")]
        public string DiscountRate { get; set; }

        [JsonProperty(PropertyName = "referral_discount")]
        public string ReferralDiscount { get; set; }

        [JsonProperty(PropertyName = "refund_amount")]
        public string RefundAmount { get; set; }

        [JsonProperty(PropertyName = "duties_amount")]
        public string DutiesAmount { get; set; }
    }
}
