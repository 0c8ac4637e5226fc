/*
 * Describes the cart summary returned before an order is placed. The data key holds the response
 * code, the CartProtocols products in the cart and each charge line. Every money value, including
 * subtotal, discount, tax, shipping, duties, vat, retail delivery fee and total, arrives as a
 * string and must be parsed by callers. Nothing here computes or checks the total. Product fields
 * such as active, prepack and discount_exclude are also strings, not bools.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Checkout.PlaceOrder
{
    public class CartDetailsResponseModel:BaseModel
    {
        /// <summary>
        /// The property shares its name with its type and is filled from the data key.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public CartDetailsResponseData CartDetailsResponseData { get; set; }
    }

    public class CartDetailsResponseData
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        /// <summary>
        /// Stays null when the protocols key is missing and is empty for an empty JSON array, so
        /// code that loops over it needs to handle both.
        /// </summary>
        [JsonProperty(PropertyName = "protocols")]
        public List<CartProtocols> Protocols { get; set; }

        [JsonProperty(PropertyName = "subtotal")]
        public string Subtotal { get; set; }

        [JsonProperty(PropertyName = "discount_amount")]
        public string DiscountAmount { get; set; }

        [JsonProperty(PropertyName = "discount_rate")]
        public string DiscountRate { get; set; }

        [JsonProperty(PropertyName = "discount_cart_message")]
        public string DiscountCartMessage { get; set; }

        [JsonProperty(PropertyName = "discount_site_message")]
        public string DiscountSiteMessage { get; set; }

        [JsonProperty(PropertyName = "tax_amount")]
        public string TaxAmount { get; set; }

        [JsonProperty(PropertyName = "shipping_amount")]
        public string ShippingAmount { get; set; }

        [JsonProperty(PropertyName = "duties")]
        public string Duties { get; set; }

        [JsonProperty(PropertyName = "vat")]
        public string Vat { get; set; }

        [JsonProperty(PropertyName = "total_amount")]
        public string TotalAmount { get; set; }

        [JsonProperty(PropertyName = "retail_delivery_fee")]
        public string RetailDeliveryFee { get; set; }

        [JsonProperty(PropertyName = "ship_state")]
        public string ShipState { get; set; }
    }
    
    public class CartProtocols
    {
        [JsonProperty(PropertyName = "protocol_id")]
        public string ProtocolId { get; set; }

        [JsonProperty(PropertyName = "protocol_name")]
        public string ProtocolName { get; set; }

        [JsonProperty(PropertyName = "active")]
        public string Active { get; set; }

        [JsonProperty(PropertyName = "protocol_price")]
        public string ProtocolPrice { get; set; }

        [JsonProperty(PropertyName = "pill_count")]
        public string PillCount { get; set; }

        [JsonProperty(PropertyName = "inferred_code")]
        public string InferredCode { get; set; }

        [JsonProperty(PropertyName = "prepack")]
        public string Prepack { get; set; }

        [JsonProperty(PropertyName = "discount_exclude")]
        public string DiscountExclude { get; set; }

        [JsonProperty(PropertyName = "prepack_price")]
        public string PrepackPrice { get; set; }
    }
}
