/*
 * Reply with the customer care contacts (phone, email, chat), the referral and promotion HTML, and
 * the app's promo code. On failure data carries the message to show.
 */
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model;

namespace Evlefen.BusinessObjects
{
    public class ContactUsModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public ContactUsData Data { get; set; }
    }

    public class ContactUsData
    {
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "zendesk_code")]
        public string ZendeskCode { get; set; }

        [JsonProperty(PropertyName = "zendesk_url")]
        public string ZendeskUrl { get; set; }

        /// <summary>
        /// HTML for the refer-a-friend page; may arrive with escaping backslashes.
        /// </summary>
        [JsonProperty(PropertyName = "friend_buy")]
        public string FriendBuy { get; set; }

        [JsonProperty(PropertyName = "promotion_video")]
        public string PromotionVideo { get; set; }

        [JsonProperty(PropertyName = "app_promocode")]
        public string AppPromocode { get; set; }
    }
}
