// The stand-in server's state: loaded from the seed file at start, then kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Discount;
using Newtonsoft.Json;

public class Store
{
    [JsonProperty("customers")]
    public List<Customer> Customers { get; set; } = new List<Customer>();

    [JsonProperty("contact_info")]
    public ContactUsData ContactInfo { get; set; }

    [JsonProperty("customer_care_timings")]
    public string CustomerCareTimings { get; set; }

    [JsonProperty("promo_codes")]
    public List<PromoCode> PromoCodes { get; set; } = new List<PromoCode>();

    public static Store Load(string seedFile) => JsonConvert.DeserializeObject<Store>(File.ReadAllText(seedFile));

    public Customer FindById(string cid) => Customers.FirstOrDefault(c => c.Cid == cid);

    public Customer FindByEmail(string email) =>
        Customers.FirstOrDefault(c => string.Equals(c.Profile.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));
}

public class Customer
{
    [JsonProperty("c_id")]
    public string Cid { get; set; }

    [JsonProperty("password")]
    public string Password { get; set; }

    [JsonProperty("subscriber")]
    public bool Subscriber { get; set; }

    [JsonProperty("profile")]
    public ProfileInformation Profile { get; set; }

    /// <summary>
    /// The daily packs the customer takes; null when the customer has no pack yet.
    /// </summary>
    [JsonProperty("pack")]
    public PackInformation Pack { get; set; }
}

/// <summary>
/// A promo code and the discount it gives, as the discount reply carries it.
/// </summary>
public class PromoCode : DiscountResponseData
{
    [JsonProperty("promocode")]
    public string Code { get; set; }
}
