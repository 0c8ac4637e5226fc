// The stand-in service's My Program routes: the customer's standing order (the next
// order: its protocols with their pills, subtotal, discount, total, dates, autoship), the
// knowledge center and supplement details, and adding protocols and supplements to the pack or
// removing them. A protocol's price is the sum of its pills' unit prices, the subtotal the sum of
// the protocols' prices and the total the subtotal less the order's discount.
using System;
using System.Collections.Generic;
using System.Linq;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.AddToPack;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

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
    /// The knowledge center details of each catalogue supplement, by its unique id.
    /// </summary>
    [JsonProperty("supplement_details")]
    public Dictionary<string, Details> SupplementDetails { get; set; } = new Dictionary<string, Details>();

    [JsonProperty("supplement_categories")]
    public List<SupplementCategory> SupplementCategories { get; set; } = new List<SupplementCategory>();
}

public static partial class BackendServer
{
    /// <summary>
    /// The protocol that holds the supplements added one by one.
    /// </summary>
    const string AddedSupplementsId = "10801";

    static partial void MapProgram(WebApplication app, Store store)
    {
        app.MapGet("/standing-order", (string c_id) =>
        {
            var customer = store.FindById(c_id);
            if (customer?.StandingOrder == null)
            {
                var message = customer == null ? "Customer not found" : "No standing order";
                return Reply(new StandingOrder { Status = message, Data = new StandingOrderData { ResponseMessage = message } });
            }
            return Reply(new StandingOrder { Success = true, Status = "Success", Data = customer.StandingOrder });
        });

        app.MapGet("/knowledge-center", (string c_id) =>
        {
            var protocols = RecommendedTo(store, c_id);
            if (protocols.Count == 0)
                return Reply(new KnowledgeCenterModel { Status = "No recommendations", Data = new KnowledgeCenterData { Protocols = protocols } });
            return Reply(new KnowledgeCenterModel { Success = true, Status = "Success", Data = new KnowledgeCenterData { Protocols = protocols } });
        });

        app.MapGet("/remaining-recommendations", (string c_id) =>
        {
            var customer = store.FindById(c_id);
            if (customer == null)
                return Reply(new RemainingRecommendationsResponse { Status = "Customer not found" });
            var inPack = customer.StandingOrder?.Protocols ?? new List<Protocol>();
            var remaining = RecommendedTo(store, c_id).Where(p => !inPack.Any(q => q.ProtocolId == p.ProtocolId)).ToList();
            return Reply(new RemainingRecommendationsResponse { Success = true, Status = "Success", Protocols = remaining });
        });

        app.MapGet("/kc-details", (string uniqueid) =>
        {
            if (uniqueid == null || !store.SupplementDetails.TryGetValue(uniqueid, out var details))
                return Reply(new KCDetailsModel { Status = "Supplement not found", ResponseMessage = $"No supplement has the id {uniqueid}." });
            return Reply(new KCDetailsModel { Success = true, Status = "Success", Data = details });
        });

        app.MapGet("/supplements", () => Reply(new AllSupplementsResponse
        {
            Success = true,
            Status = "Success",
            Supplements = store.Supplements.Select(s => new Supplement
            {
                ProductName = s.ProductName,
                Price = s.UnitPrice,
                UniqueId = s.UniqueId,
                Categories = s.Categories
            }).ToList()
        }));

        app.MapGet("/supplement-categories", () =>
            Reply(new SupplementCategoriesResponse { Success = true, Status = "Success", Categories = store.SupplementCategories }));

        app.MapPost("/pack/protocols/add", async (HttpRequest request) =>
        {
            var change = await Read<AddRemoveProtocolSuppRequest>(request);
            var order = store.FindById(change?.Cid)?.StandingOrder;
            if (order == null)
                return PackReply(null, "Customer has no standing order.");
            var protocol = store.FindProtocol(change.ProtocolId);
            if (protocol == null)
                return PackReply(null, $"No protocol has the id {change.ProtocolId}.");
            if (order.Protocols.Any(p => p.ProtocolId == protocol.ProtocolId))
                return PackReply(null, $"{protocol.ProtocolName} is already in your pack.");
            order.Protocols.Add(Copy<Protocol>(protocol));
            return PackReply(order, $"{protocol.ProtocolName} was added to your pack.");
        });

        app.MapPost("/pack/protocols/remove", async (HttpRequest request) =>
        {
            var change = await Read<AddRemoveProtocolSuppRequest>(request);
            var order = store.FindById(change?.Cid)?.StandingOrder;
            var protocol = order?.Protocols.FirstOrDefault(p => p.ProtocolId == change.ProtocolId);
            if (protocol == null)
                return PackReply(null, "This protocol is not in your pack.");
            order.Protocols.Remove(protocol);
            return PackReply(order, $"{protocol.ProtocolName} was removed from your pack.");
        });

        app.MapPost("/pack/supplements/add", async (HttpRequest request) =>
        {
            var change = await Read<AddRemoveProtocolSuppRequest>(request);
            var order = store.FindById(change?.Cid)?.StandingOrder;
            if (order == null)
                return PackReply(null, "Customer has no standing order.");
            var supplement = store.FindSupplement(change.NdcCode);
            if (supplement == null)
                return PackReply(null, $"No supplement has the code {change.NdcCode}.");
            var added = order.Protocols.FirstOrDefault(p => p.ProtocolId == AddedSupplementsId);
            if (added == null)
            {
                added = new Protocol { ProtocolId = AddedSupplementsId, ProtocolName = "Supplements Added", TheWhy = "", Pills = new List<Pill>() };
                order.Protocols.Add(added);
            }
            if (added.Pills.Any(p => p.UniqueId == supplement.UniqueId))
                return PackReply(null, $"{supplement.ProductName} is already in your pack.");
            added.Pills.Add(PillOf(supplement));
            return PackReply(order, $"{supplement.ProductName} was added to your pack.");
        });

        app.MapPost("/pack/supplements/remove", async (HttpRequest request) =>
        {
            var change = await Read<AddRemoveProtocolSuppRequest>(request);
            var order = store.FindById(change?.Cid)?.StandingOrder;
            var protocol = order?.Protocols.FirstOrDefault(p => p.ProtocolId == change.ProtocolId && p.Pills.Any(q => q.UniqueId == change.NdcCode));
            if (protocol == null)
                return PackReply(null, "This supplement is not in your pack.");
            var pill = protocol.Pills.First(p => p.UniqueId == change.NdcCode);
            protocol.Pills.Remove(pill);
            // A protocol left without pills leaves the pack.
            if (protocol.Pills.Count == 0)
                order.Protocols.Remove(protocol);
            return PackReply(order, $"{pill.ProductName} was removed from your pack.");
        });
    }

    /// <summary>
    /// The customer's recommended protocols from the catalogue; empty for an unknown customer.
    /// </summary>
    static List<Protocol> RecommendedTo(Store store, string cid) =>
        store.FindById(cid) == null ? new List<Protocol>() : store.Recommend(cid).Select(p => Copy<Protocol>(p)).ToList();

    /// <summary>
    /// Reprices the changed order and replies with the message and its new subtotal, or replies
    /// with a failure and the message when order is null.
    /// </summary>
    static IResult PackReply(StandingOrderData order, string message)
    {
        if (order == null)
            return Reply(new JObject { ["success"] = false, ["Status"] = message, ["message"] = message, ["subtotal"] = 0 });
        Reprice(order);
        return Reply(new JObject { ["success"] = true, ["Status"] = "Success", ["message"] = message, ["subtotal"] = Store.Money(order.Subtotal) });
    }

    /// <summary>
    /// Sets each protocol's price from its pills, and the order's subtotal and total.
    /// </summary>
    public static void Reprice(StandingOrderData order)
    {
        foreach (var protocol in order.Protocols)
            protocol.Price = Store.Money(protocol.Pills.Sum(p => Store.Money(p.UnitPrice)));
        var subtotal = order.Protocols.Sum(p => Store.Money(p.Price));
        order.Subtotal = Store.Money(subtotal);
        order.TotalAmount = Store.Money(Math.Max(0, subtotal - Store.Money(order.DiscountAmount)));
    }
}
