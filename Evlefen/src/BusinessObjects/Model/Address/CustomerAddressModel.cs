/*
 * A customer's postal address, sent when an address is saved and read back as shipping, billing
 * or order addresses. State holds the state id; the envelope's message says why a lookup failed.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Address
{
    public class CustomerAddressModel : BaseModel
    {
        [JsonProperty(PropertyName = "c_id")]
        public string C_id { get; set; }

        [JsonProperty(PropertyName = "first_name")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "last_name")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "address1")]
        public string Address1 { get; set; }

        [JsonProperty(PropertyName = "address2")]
        public string Address2 { get; set; }

        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

        [JsonProperty(PropertyName = "zipcode")]
        public string ZipCode { get; set; }

        [JsonProperty(PropertyName = "country_code")]
        public string CountryCode { get; set; }

        [JsonProperty(PropertyName = "country_name")]
        public string CountryName { get; set; }
    }
}
