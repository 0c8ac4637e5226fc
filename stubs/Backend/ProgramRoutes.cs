// The stand-in service's My Program routes (issue 8): the customer's standing order (the next
// order: its protocols with their pills, subtotal, discount, total, dates, autoship), the
// knowledge center, and adding protocols and supplements to the pack or removing them.
using System.Collections.Generic;
using Evlefen.BusinessObjects;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;

public partial class Customer
{
    /// <summary>
    /// The customer's standing order, the next order that ships; null when the customer has none.
    /// </summary>
    [JsonProperty("standing_order")]
    public StandingOrderData StandingOrder { get; set; }
}

public partial class Store
{
    /// <summary>
    /// The seeded standing orders by customer id, handed to the customers when the routes are mapped.
    /// </summary>
    [JsonProperty("standing_orders")]
    public Dictionary<string, StandingOrderData> StandingOrders { get; set; } = new Dictionary<string, StandingOrderData>();
}

public static partial class BackendServer
{
    static partial void MapProgram(WebApplication app, Store store)
    {
        foreach (var seeded in store.StandingOrders)
        {
            var customer = store.FindById(seeded.Key);
            if (customer != null)
                customer.StandingOrder ??= seeded.Value;
        }
    }
}
