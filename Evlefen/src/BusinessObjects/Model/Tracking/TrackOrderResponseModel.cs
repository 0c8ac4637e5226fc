/*
 * Order-tracking reply for one customer. The last and previous orders each carry a date, docket
 * number, carrier and tracking URL, followed by the shipping name and address. These fields sit
 * directly on the model beside the inherited BaseModel fields rather than under a data object.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Tracking
{
    public class TrackOrderResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string CId { get; set; }

        /// <summary>
        /// Dates arrive as strings in whatever format the server sends, and nothing here parses
        /// them.
        /// </summary>
        [JsonProperty(PropertyName = "last_order_date")]
        public string LastOrderDate { get; set; }

        [JsonProperty(PropertyName = "last_order_docket_number")]
        public string LastOrderDocketNumber { get; set; }

        [JsonProperty(PropertyName = "last_order_ship_carrier")]
        public string LastOrderShipCarrier { get; set; }

        [JsonProperty(PropertyName = "last_order_tracking_url")]
        public string LastOrderTrackingUrl { get; set; }

        /// <summary>
        /// The previous_order fields repeat the last_order set one order further back and stay null
        /// when their keys are absent.
        /// </summary>
        [JsonProperty(PropertyName = "previous_order_date")]
        public string PreviousOrderDate { get; set; }

        [JsonProperty(PropertyName = "previous_order_docket_number")]
        public string PreviousOrderDocketNumber { get; set; }

        [JsonProperty(PropertyName = "previous_order_ship_carrier")]
        public string PreviousOrderShipCarrier { get; set; }

        [JsonProperty(PropertyName = "previous_order_tracking_url")]
        public string PreviousOrderTrackingUrl { get; set; }

        [JsonProperty(PropertyName = "firstname")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastname")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "address1")]
        public string Address1 { get; set; }

        [JsonProperty(PropertyName = "address2")]
        public string Address2 { get; set; }

        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        /// <summary>
        /// s_id is the only numeric field: a null or non-numeric JSON value here makes
        /// deserialization throw, while State holds the state name as text.
        /// </summary>
        [JsonProperty(PropertyName = "s_id")]
        public int SId { get; set; }

        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

        [JsonProperty(PropertyName = "zipcode")]
        public string Zipcode { get; set; }

        [JsonProperty(PropertyName = "countrycode")]
        public string CountryCode { get; set; }

        [JsonProperty(PropertyName = "country_name")]
        public string CountryName { get; set; }
    }
}
