// The stand-in service's order routes: the customer's past orders (the history, one
// order's details and the tracking of the last two), moving the standing order's date, turning its
// autoship off (cancel) or on again (restart), and the cancellation reasons with the customers'
// answers. An order's subtotal is the sum of its protocols' prices, its grand total the subtotal
// plus shipping, tax and duties less its discounts. Dates are MM/dd/yyyy; the earliest date an
// order may move to is today plus the order's transit and restricted ship days, and changes are
// possible until that many days before it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Autoship;
using Evlefen.BusinessObjects.Model.Cancellation;
using Evlefen.BusinessObjects.Model.Tracking;
using Evlefen.ViewModels.History;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

/// <summary>
/// A past order as the store keeps it: the order reply's fields, its id and its shipment.
/// </summary>
public class PastOrder : CurrentOrderData
{
    [JsonProperty("transaction_id")]
    public string TransactionId { get; set; }

    [JsonProperty("docket_number")]
    public string DocketNumber { get; set; }

    [JsonProperty("ship_carrier")]
    public string ShipCarrier { get; set; }

    [JsonProperty("tracking_url")]
    public string TrackingUrl { get; set; }
}

/// <summary>
/// A cancellation reason as the reasons reply carries it (the app's Reason also holds a Forms image).
/// </summary>
public class CancellationReason
{
    [JsonProperty("r_id")]
    public string ReasonId { get; set; }

    [JsonProperty("r_name")]
    public string ReasonText { get; set; }
}

public partial class Store
{
    [JsonProperty("orders_by_customer")]
    public Dictionary<string, List<PastOrder>> OrdersByCustomer { get; set; } = new Dictionary<string, List<PastOrder>>();

    [JsonProperty("cancellation_reasons")]
    public List<CancellationReason> CancellationReasons { get; set; } = new List<CancellationReason>();

    /// <summary>
    /// The id of the reason "Other", which needs a comment.
    /// </summary>
    [JsonProperty("other_reason_id")]
    public string OtherReasonId { get; set; }

    [JsonProperty("cancellations_by_customer")]
    public Dictionary<string, List<SubmitCancellationReasonsModel>> CancellationsByCustomer { get; set; } = new Dictionary<string, List<SubmitCancellationReasonsModel>>();

    /// <summary>
    /// The customer's orders, newest first.
    /// </summary>
    public List<PastOrder> OrdersOf(string cid) =>
        OrdersByCustomer.TryGetValue(cid ?? "", out var orders) ? orders.OrderByDescending(o => BackendServer.ParseOrderDate(o.OrderDate)).ToList() : new List<PastOrder>();
}

public static partial class BackendServer
{
    const string OrderDateFormat = "MM/dd/yyyy";

    internal static DateTime ParseOrderDate(string text) =>
        DateTime.TryParseExact(text, OrderDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.MinValue;

    static string SubtotalOf(PastOrder order) => Store.Money(order.Protocols.Sum(p => Store.Money(p.Price)));

    static string GrandTotalOf(PastOrder order) =>
        Store.Money(Store.Money(SubtotalOf(order)) + Store.Money(order.Shipping) + Store.Money(order.TaxAmount) + Store.Money(order.DutiesAmount)
              - Store.Money(order.DiscountAmount) - Store.Money(order.ReferralDiscount));

    static int LeadDays(StandingOrderData order) => order.TransitDays + order.RestrictedShipDays;

    /// <summary>
    /// Moves the standing order to the date: it ships and is charged then, and can change until
    /// its lead days before.
    /// </summary>
    static void MoveOrder(Customer customer, DateTime date)
    {
        var order = customer.StandingOrder;
        order.NextOrderDate = order.TrueOrderDate = date.ToString(OrderDateFormat, CultureInfo.InvariantCulture);
        order.LastDayOrderChange = date.AddDays(-LeadDays(order)).ToString(OrderDateFormat, CultureInfo.InvariantCulture);
        customer.Profile.NextOrderShipDate = order.NextOrderDate;
    }

    static partial void MapOrders(WebApplication app, Store store)
    {
        app.MapGet("/orders", (string c_id) =>
        {
            if (store.FindById(c_id) == null)
                return Reply(new AllOrdersModel { Status = "Customer not found", Transactions = new List<Transaction>() });
            var transactions = store.OrdersOf(c_id).Select(o => new Transaction
            {
                TransactionId = o.TransactionId,
                OrderDate = ParseOrderDate(o.OrderDate),
                TransactionAmount = GrandTotalOf(o)
            }).ToList();
            return Reply(new AllOrdersModel { Success = true, Status = "Success", Transactions = transactions });
        });

        app.MapGet("/order", (string c_id, string t_id) =>
        {
            var order = store.OrdersOf(c_id).FirstOrDefault(o => o.TransactionId == t_id);
            if (order == null)
                return Reply(new CurrentOrderModel { Status = store.FindById(c_id) == null ? "Customer not found" : $"Order {t_id} was not found." });
            var data = Copy<CurrentOrderData>(order);
            data.SubTotal = SubtotalOf(order);
            data.GrandTotal = GrandTotalOf(order);
            return Reply(new CurrentOrderModel { Success = true, Status = "Success", Data = data });
        });

        app.MapGet("/tracking", (string c_id) =>
        {
            var customer = store.FindById(c_id);
            if (customer == null)
                return Reply(new TrackOrderResponseModel { Status = "Customer not found" });
            var orders = store.OrdersOf(c_id);
            PastOrder last = orders.ElementAtOrDefault(0), previous = orders.ElementAtOrDefault(1);
            return Reply(new TrackOrderResponseModel
            {
                Success = true,
                Status = "Success",
                CId = c_id,
                LastOrderDate = last?.OrderDate,
                LastOrderDocketNumber = last?.DocketNumber,
                LastOrderShipCarrier = last?.ShipCarrier,
                LastOrderTrackingUrl = last?.TrackingUrl,
                PreviousOrderDate = previous?.OrderDate,
                PreviousOrderDocketNumber = previous?.DocketNumber,
                PreviousOrderShipCarrier = previous?.ShipCarrier,
                PreviousOrderTrackingUrl = previous?.TrackingUrl,
                FirstName = customer.Profile.FirstName,
                LastName = customer.Profile.LastName
            });
        });

        app.MapPost("/orders/change-date", async (HttpRequest request) =>
        {
            var change = await Read<ScheduleChangeRequestModel>(request);
            var customer = store.FindById(change?.Cid);
            if (customer?.StandingOrder == null)
                return Reply(new ScheduleModel { Status = customer == null ? "Customer not found" : "No standing order", Data = new ScheduleData() });
            if (!DateTime.TryParseExact(change.NextOrderDate, OrderDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return Reply(new ScheduleModel { Status = "Invalid date", Data = new ScheduleData { Message = $"{change.NextOrderDate} is not a date (MM/dd/yyyy)." } });
            var earliest = DateTime.Today.AddDays(LeadDays(customer.StandingOrder));
            if (date < earliest)
                return Reply(new ScheduleModel { Status = "Date too early", Data = new ScheduleData { Message = $"The earliest date for your next order is {earliest.ToString(OrderDateFormat, CultureInfo.InvariantCulture)}." } });
            MoveOrder(customer, date);
            return Reply(new ScheduleModel
            {
                Success = true,
                Status = "Success",
                Data = new ScheduleData { Message = $"Your next order is now scheduled for {date:MMMM d, yyyy}." }
            });
        });

        // Turns autoship off (cancel) or on (restart). A restarted order whose date has passed
        // moves to the earliest date: the reply names it, for the app to move the order there.
        app.MapPost("/orders/cancel", async (HttpRequest request) =>
        {
            var autoship = await Read<AutoShipRequestModel>(request);
            var customer = store.FindById(autoship?.Cid);
            if (customer?.StandingOrder == null)
                return Reply(new ScheduleModel { Status = customer == null ? "Customer not found" : "No standing order", Data = new ScheduleData() });
            var order = customer.StandingOrder;
            order.AutoShip = customer.Profile.AutoShip = autoship.Autoship;
            var data = new ScheduleData { Message = autoship.Autoship ? "Your shipments have been restarted." : "Your shipment has been cancelled." };
            var earliest = DateTime.Today.AddDays(LeadDays(order));
            if (autoship.Autoship && ParseOrderDate(order.NextOrderDate) < earliest)
            {
                MoveOrder(customer, earliest);
                data.NextProcessedDate = order.NextOrderDate;
            }
            return Reply(new ScheduleModel { Success = true, Status = "Success", Data = data });
        });

        app.MapGet("/cancellation-reasons", () => Reply(new { success = true, data = new { responseCode = "CR0001", reasons = store.CancellationReasons } }));

        app.MapPost("/cancellation-reasons", async (HttpRequest request) =>
        {
            var submitted = await Read<SubmitCancellationReasonsModel>(request);
            var reasons = (submitted?.Reasons ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
            string problem = store.FindById(submitted?.CustomerId) == null ? "Customer not found"
                : reasons.Count == 0 ? "Please select at least one reason."
                : reasons.FirstOrDefault(r => store.CancellationReasons.All(known => known.ReasonId != r)) is string unknown ? $"Unknown reason {unknown}."
                : reasons.Contains(store.OtherReasonId) && string.IsNullOrWhiteSpace(submitted.Comments) ? "Please enter your comments in the comment box."
                : null;
            if (problem != null)
                return Reply(new SubmitCancellationReasonsModel { ResponseData = new ResponseData { Message = problem } });
            if (!store.CancellationsByCustomer.TryGetValue(submitted.CustomerId, out var answers))
                store.CancellationsByCustomer[submitted.CustomerId] = answers = new List<SubmitCancellationReasonsModel>();
            answers.Add(submitted);
            return Reply(new SubmitCancellationReasonsModel { Success = true, ResponseData = new ResponseData { ResponseCode = "CR0002", Message = "Thank you for your feedback." } });
        });
    }
}
