/*
 * Reply describing the customer's standing (repeating) order: its protocols and amounts, the
 * autoship flag, the last and next order dates, the last order's tracking, and the shipping delays
 * that bound the earliest date a customer may pick. Dates are strings; when the customer is not
 * found, data carries the reason in its message.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model;

namespace Evlefen.BusinessObjects
{
    public class StandingOrder : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public StandingOrderData Data { get; set; }
    }

    public class StandingOrderData
    {
        [JsonProperty(PropertyName = "message")]
        public string ResponseMessage { get; set; }

        [JsonProperty(PropertyName = "autoship")]
        public bool AutoShip { get; set; }

        [JsonProperty(PropertyName = "protocols")]
        public List<Protocol> Protocols { get; set; }

        [JsonProperty(PropertyName = "subtotal")]
        public string Subtotal { get; set; }

        [JsonProperty(PropertyName = "discount_amount")]
        public string DiscountAmount { get; set; }

        [JsonProperty(PropertyName = "total_amount")]
        public string TotalAmount { get; set; }

        [JsonProperty(PropertyName = "first_name")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "last_day_order_change")]
        public string LastDayOrderChange { get; set; }

        [JsonProperty(PropertyName = "last_order_date")]
        public string LastOrderDate { get; set; }

        [JsonProperty(PropertyName = "last_order_tracking_url")]
        public string LastOrderTrackingUrl { get; set; }

        [JsonProperty(PropertyName = "last_order_docket_number")]
        public string LastOrderDocketNumber { get; set; }

        [JsonProperty(PropertyName = "next_order_date")]
        public string NextOrderDate { get; set; }

        [JsonProperty(PropertyName = "true_order_date")]
        public string TrueOrderDate { get; set; }

        [JsonProperty(PropertyName = "subscription_date")]
        public string SubscriptionDate { get; set; }

        /// <summary>
        /// Days in transit and days on which nothing ships; their sum is how far ahead the next
        /// order date must be.
        /// </summary>
        [JsonProperty(PropertyName = "transit_days")]
        public int TransitDays { get; set; }

        [JsonProperty(PropertyName = "restricted_ship_days")]
        public int RestrictedShipDays { get; set; }
    }
}
