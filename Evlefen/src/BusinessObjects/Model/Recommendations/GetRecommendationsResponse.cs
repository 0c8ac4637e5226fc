/*
 * Recommendations reply. Its data holds the customer, their concerns, a list of recommended
 * protocols and the cart totals, and each protocol carries its pricing, explanation and products.
 * Computed properties on RecommendedProtocols give the view a count label, an icon address and a
 * flag for showing a struck-through price. All money values stay as the strings that were sent, so
 * nothing here adds them up or formats them.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Recommendations
{
    public class GetRecommendationsResponse : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public RecommendationsData Data { get; set; }
    }

    public class RecommendationsData
    {
        /// <summary>
        /// A second response code inside data, apart from the one on the envelope.
        /// </summary>
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "firstname")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "active_count")]
        public string ActiveCount { get; set; }

        [JsonProperty(PropertyName = "concerns")]
        public List<string> Concerns { get; set; }

        /// <summary>
        /// Concerns and top_selected_concerns are plain string lists, and neither is derived from
        /// the other here.
        /// </summary>
        [JsonProperty(PropertyName = "top_selected_concerns")]
        public List<string> TopSelectedConcerns { get; set; }

        [JsonProperty(PropertyName = "protocols")]
        public List<RecommendedProtocols> Protocols { get; set; }

        /// <summary>
        /// Subtotal, discount amount, discount rate and total are strings as sent; nothing here
        /// recomputes them or checks them against each other.
        /// </summary>
        [JsonProperty(PropertyName = "subtotal")]
        public string SubTotal { get; set; }

        [JsonProperty(PropertyName = "discount_amount")]
        public string DiscountAmount { get; set; }

        [JsonProperty(PropertyName = "discount_rate")]
        public string DiscountRate { get; set; }

        [JsonProperty(PropertyName = "discount_cart_message")]
        public string DiscountCartMessage { get; set; }

        [JsonProperty(PropertyName = "total_amount")]
        public string TotalAmount { get; set; }
    }

    public class RecommendedProtocols
    {
        [JsonProperty(PropertyName = "protocol_id")]
        public string ProtocolId { get; set; }

        /// <summary>
        /// active is a string, not a bool, so compare its text.
        /// </summary>
        [JsonProperty(PropertyName = "active")]
        public string Active { get; set; }

        [JsonProperty(PropertyName = "protocol_name")]
        public string ProtocolName { get; set; }

        [JsonProperty(PropertyName = "protocol_code")]
        public string ProtocolCode { get; set; }

        [JsonProperty(PropertyName = "discount_exclude")]
        public string DiscountExclude { get; set; }

        [JsonProperty(PropertyName = "special_price")]
        public string SpecialPrice { get; set; }

        [JsonProperty(PropertyName = "special_price_type")]
        public string SpecialPriceType { get; set; }

        /// <summary>
        /// ProtocolDiscountAmount drives StrikeThroughPrice below.
        /// </summary>
        [JsonProperty(PropertyName = "protocol_discount_amount")]
        public string ProtocolDiscountAmount { get; set; }

        [JsonProperty(PropertyName = "thewhy")]
        public string TheWhy { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "price")]
        public string Price { get; set; }

        [JsonProperty(PropertyName = "perday")]
        public string Perday { get; set; }

        [JsonProperty(PropertyName = "perpack")]
        public string Perpack { get; set; }

        [JsonProperty(PropertyName = "no_of_supplements")]
        public string NoOfSupplements { get; set; }

        [JsonProperty(PropertyName = "showorder")]
        public string ShowOrder { get; set; }

        /// <summary>
        /// Items are Product objects, the same type the shop list uses.
        /// </summary>
        [JsonProperty(PropertyName = "products")]
        public List<Product> Products { get; set; }

        /// <summary>
        /// Counts Products: one gives "See 1 supplement", four give "See 4 supplements", and an
        /// empty list gives an empty string.
        /// </summary>
        public string ProductsCount
        {
            get
            {
                if (Products.Count == 1)
                {
                    return $"See {Products.Count} supplement";
                }
                if (Products.Count > 1)
                {
                    return $"See {Products.Count} supplements";
                }
                return "";

            }
        }

        /// <summary>
        /// Same icon address pattern as Protocol.ProtocolLogo, built from ProtocolId.
        /// </summary>
        public string ProtocolLogo
        {
            get
            {
                return $"https://www.acme-shop.example/recommendations/custom/images/protocol_icons/{ProtocolId}.svg";
            }
        }

        /// <summary>
        /// True only when ProtocolDiscountAmount has text other than "0.00". Null or blank gives
        /// false, "0.00" gives false and "5.00" gives true. "0" also gives true, because the test
        /// is a plain string match.
        /// </summary>
        public bool StrikeThroughPrice
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ProtocolDiscountAmount) || ProtocolDiscountAmount.Equals("0.00"))
                {
                    return false;
                }
                return true;
            }
        }
    }
}
