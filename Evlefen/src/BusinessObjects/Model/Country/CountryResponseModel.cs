/*
 * Maps the country list reply, nested as data.countries, into Country entries that pair a code
 * with a display name. If either level is missing from the JSON, that property stays null.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Country
{
    public class CountryResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "data")]
        public CountriesData Data { get; set; }
    }

    public class CountriesData
    {
        [JsonProperty(PropertyName = "countries")]
        public List<Country> Countries { get; set; }
    }

    public class Country
    {
        [JsonProperty(PropertyName = "country_code")]
        public string CountryCode { get; set; }

        [JsonProperty(PropertyName = "country_name")]
        public string CountryName { get; set; }
    }
}
