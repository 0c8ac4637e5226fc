/*
 * Describes the reply to a discount-code check. DiscountResponseModel wraps a single
 * DiscountResponseData under the data key, which holds the outcome code, the amounts, the display
 * messages and the behaviour flags.
 */
using System;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Discount
{
    public class DiscountResponseModel : BaseModel
    {
        [JsonProperty("data")]
        public DiscountResponseData Data { get; set; }
    }

    public class DiscountResponseData
    {
        [JsonProperty("responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty("discountname")]
        public string DiscountName { get; set; }

        /// <summary>
        /// Coupon amount, discount rate and minimum amount are kept as the strings the server
        /// sends, so callers must parse them before doing any arithmetic.
        /// </summary>
        [JsonProperty("coupon_amount")]
        public string CouponAmount { get; set; }

        [JsonProperty("secondary")]
        public string Secondary { get; set; }

        [JsonProperty("free_delivery")]
        public bool FreeDelivery { get; set; }

        [JsonProperty("discountmessage")]
        public string DiscountMessage { get; set; }

        [JsonProperty("site_message")]
        public string SiteMessage { get; set; }

        [JsonProperty("discountrate")]
        public string DiscountRate { get; set; }

        [JsonProperty("group_name")]
        public string GroupName { get; set; }

        [JsonProperty("over_write")]
        public bool OverWrite { get; set; }

        [JsonProperty("banner_popup_description")]
        public string BannerPopupDescription { get; set; }

        [JsonProperty("checkout_banner_pop_up")]
        public string CheckoutBannerPopUp { get; set; }

        [JsonProperty("promo_customer")]
        public bool PromoCustomer { get; set; }

        [JsonProperty("cart_message")]
        public string CartMessage { get; set; }

        [JsonProperty("payment_flag")]
        public bool PaymentFlag { get; set; }

        [JsonProperty("discount_minimumamount")]
        public string DiscountMinimumamount { get; set; }

        /// <summary>
        /// An int that stays 0 when the type key is missing, so an absent value looks the same as a
        /// real 0.
        /// </summary>
        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("email_message")]
        public string EmailMessage { get; set; }

        [JsonProperty("banner_popup_message")]
        public string BannerPopupMessage { get; set; }
    }
}
