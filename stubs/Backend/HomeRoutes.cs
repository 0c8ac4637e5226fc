// The stand-in backend's routes for the home area: the customer's credits for the
// referral page. Contact info and pill information are answered in Program.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using Evlefen.BusinessObjects.Model.Credits;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

public static partial class BackendServer
{
    static partial void MapHome(WebApplication app, Store store)
    {
        // The customer's credits not used yet, soonest first.
        app.MapGet("/credits", (string c_id) =>
        {
            if (store.FindById(c_id) == null)
            {
                return Results.NotFound();
            }
            store.CreditsByCustomer.TryGetValue(c_id, out var credits);
            return Reply(new CreditsResponseModel
            {
                Success = true,
                Status = "Success",
                Cid = c_id,
                Transactions = (credits ?? new List<Transaction>())
                    .Where(t => !string.Equals(t.CreditUsed, "Yes", StringComparison.OrdinalIgnoreCase))
                    .OrderBy(t => t.CreditDate)
                    .ToList()
            });
        });
    }
}

public partial class Store
{
    /// <summary>
    /// Each customer's referral credits, used or not, by customer id.
    /// </summary>
    [JsonProperty("credits_by_customer")]
    public Dictionary<string, List<Transaction>> CreditsByCustomer { get; set; } = new Dictionary<string, List<Transaction>>();
}
