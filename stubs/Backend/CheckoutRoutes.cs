// The stand-in service's checkout routes: creating the account, the countries and their
// states, saving the shipping and billing addresses, the cart with its charges, placing the order
// (the card must pass the account area's card check, else it is declined), the order's
// confirmation and the customer's feedback. A placed order empties the cart, keeps the card on
// file, joins the customer's order history and becomes the customer's standing order. State: the
// lists below and seed.checkout.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.Address;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.BusinessObjects.Model.Checkout.CreateAccount;
using Evlefen.BusinessObjects.Model.Checkout.OrderConfirmation;
using Evlefen.BusinessObjects.Model.Checkout.PlaceOrder;
using Evlefen.BusinessObjects.Model.Country;
using Evlefen.BusinessObjects.Model.Payment;
using Evlefen.BusinessObjects.Model.States;
using Evlefen.BusinessObjects.Model.StoreReview;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

public partial class Store
{
    [JsonProperty("countries")]
    public List<Country> Countries { get; set; } = new List<Country>();

    /// <summary>
    /// The states of each country by country code; a state's id is its abbreviation.
    /// </summary>
    [JsonProperty("states")]
    public Dictionary<string, List<State>> States { get; set; } = new Dictionary<string, List<State>>();

    /// <summary>
    /// The shipping charge of an order whose promo code does not ship it free.
    /// </summary>
    [JsonProperty("shipping_fee")]
    public string ShippingFee { get; set; } = "0.00";

    /// <summary>
    /// The placed orders' confirmations by transaction id.
    /// </summary>
    [JsonProperty("placed_orders")]
    public Dictionary<string, OrderConfirmationResponseData> PlacedOrders { get; set; } = new Dictionary<string, OrderConfirmationResponseData>();

    [JsonProperty("reviews")]
    public List<SubmitReviewRequestModel> Reviews { get; set; } = new List<SubmitReviewRequestModel>();

    /// <summary>
    /// The cart as the checkout shows it: its protocols, the single supplements as one line, and
    /// its charges (the promo code's discount and free delivery, no tax or duties).
    /// </summary>
    public CartDetailsResponseData CartDetails(Customer customer)
    {
        var cart = CartOf(customer.Cid);
        var lines = cart.Protocols.Select(FindProtocol).Where(p => p != null)
            .Select(p => new CartProtocols { ProtocolId = p.ProtocolId, ProtocolName = p.ProtocolName, Active = "1", ProtocolPrice = p.Price, PillCount = p.Pills.Count.ToString() }).ToList();
        var supplements = cart.Supplements.Select(s => (supplement: FindSupplement(s.Key), quantity: s.Value)).Where(s => s.supplement != null).ToList();
        if (supplements.Count > 0)
            lines.Add(new CartProtocols { ProtocolId = "0", ProtocolName = "Supplements Added", Active = "1", ProtocolPrice = Money(supplements.Sum(s => Money(s.supplement.UnitPrice) * s.quantity)), PillCount = supplements.Sum(s => s.quantity).ToString() });
        decimal subtotal = Subtotal(cart), discount = Discount(cart, subtotal);
        var promo = PromoOf(cart);
        decimal shipping = lines.Count == 0 || promo?.FreeDelivery == true ? 0 : Money(ShippingFee);
        return new CartDetailsResponseData
        {
            ResponseCode = "CD0001",
            Protocols = lines,
            Subtotal = Money(subtotal),
            DiscountAmount = Money(discount),
            DiscountRate = promo?.DiscountRate ?? "0",
            DiscountCartMessage = discount > 0 ? promo.DiscountMessage : string.Empty,
            TaxAmount = Money(0m),
            ShippingAmount = Money(shipping),
            Duties = Money(0m),
            Vat = Money(0m),
            RetailDeliveryFee = Money(0m),
            TotalAmount = Money(subtotal - discount + shipping),
            ShipState = customer.Shipping?.State
        };
    }
}

public static partial class BackendServer
{
    static partial void MapCheckout(WebApplication app, Store store)
    {
        // Gives the customer from signup a password; an email that already has an account is refused.
        app.MapPost("/account", async (HttpRequest request) =>
        {
            var sent = await Read<CreateAccountRequestModel>(request);
            var customer = store.FindById(sent?.Cid);
            var owner = store.FindByEmail(sent?.Email);
            string problem = customer == null ? CustomerNotFound
                : string.IsNullOrWhiteSpace(sent.Email) || !sent.Email.Contains('@') ? "Please enter a valid email."
                : (owner != null && owner != customer) || customer.Password != null ? $"An account already exists for {sent.Email.Trim()}. Please sign in instead."
                : (sent.Password ?? string.Empty).Length < 6 ? "Password must be at least 6 characters long"
                : sent.Password != sent.ConfirmPassword ? "Passwords don't match"
                : null;
            if (problem != null)
            {
                return Reply(new CreateAccountResponseModel { Status = problem, CreateAccountData = new CreateAccountResponseData { ResponseCode = "CA0002", Message = problem } });
            }
            customer.Profile.Email = sent.Email.Trim();
            customer.Password = sent.Password;
            return Reply(new CreateAccountResponseModel { Success = true, Status = "Success", CreateAccountData = new CreateAccountResponseData { ResponseCode = "CA0001", Message = "Your account has been created." } });
        });

        app.MapGet("/countries", () => Reply(new CountryResponseModel { Success = true, Status = "Success", Data = new CountriesData { Countries = store.Countries } }));

        app.MapGet("/states", (string country_code) =>
        {
            if (!store.States.TryGetValue(country_code ?? string.Empty, out var states))
            {
                return Reply(new StatesResponseModel { Status = $"No states are known for the country {country_code}." });
            }
            return Reply(new StatesResponseModel { Success = true, Status = "Success", Data = new StatesData { States = states } });
        });

        // The account area's address check and keeping, for the address chosen by the route.
        app.MapPost("/address/{choice}", async (HttpRequest request, string choice) =>
        {
            var sent = await Read<CustomerAddressModel>(request);
            return choice switch
            {
                "shipping" => SaveAddress(store, sent, choice, (c, a) => c.Shipping = a),
                "billing" => SaveAddress(store, sent, choice, (c, a) => c.Billing = a),
                _ => Reply(new CreateAccountResponseModel { Status = $"Unknown address {choice}.", CreateAccountData = new CreateAccountResponseData { Message = $"Unknown address {choice}." } })
            };
        });

        app.MapGet("/cart", (string c_id) =>
        {
            var customer = store.FindById(c_id);
            if (customer == null)
            {
                return Reply(new CartDetailsResponseModel { Status = CustomerNotFound, CartDetailsResponseData = new CartDetailsResponseData() });
            }
            return Reply(new CartDetailsResponseModel { Success = true, Status = "Success", CartDetailsResponseData = store.CartDetails(customer) });
        });

        // Charges the card for the cart at the store's prices; the totals the app sends are not trusted.
        app.MapPost("/orders", async (HttpRequest request) =>
        {
            var sent = await Read<PlaceOrderRequestModel>(request);
            var customer = store.FindById(sent?.Cid);
            var card = new SubmitCardDetailsRequestModel { CardName = sent?.Name, CardNumber = sent?.CardNumber, ExpirationDate = sent?.ExpirationDate, CardCode = sent?.CardCode };
            var cart = customer == null ? null : store.CartDetails(customer);
            string declined = customer == null ? null : CardProblem(card);
            string problem = customer == null ? CustomerNotFound
                : cart.Protocols.Count == 0 ? "Your cart is empty."
                : customer.Shipping == null || customer.Billing == null ? "Please add your shipping and billing addresses."
                : declined != null ? "Your card was declined. " + declined
                : null;
            if (problem != null)
            {
                return Reply(new PlaceOrderResponseModel { Status = problem, placeOrderResponseData = new PlaceOrderResponseData { ResponseCode = "PO0002", Message = problem } });
            }
            string transactionId = (store.PlacedOrders.Count + 70001).ToString();
            customer.Card = new CardDetails { CardNumber = card.CardNumber, CardType = CardType(card.CardNumber), ExpirationDate = card.ExpirationDate };
            store.PlacedOrders[transactionId] = new OrderConfirmationResponseData
            {
                ResponseCode = "OC0001",
                TransactionId = transactionId,
                PreOrderNumber = "P" + transactionId,
                Cid = customer.Cid,
                ShippingAddress = customer.Shipping,
                BillingAddress = customer.Billing,
                CardDetails = new CardDetails { CardNumber = LastFour(customer.Card), CardType = customer.Card.CardType, ExpirationDate = card.ExpirationDate },
                OrderDetails = cart.Protocols,
                SubTotal = cart.Subtotal,
                DiscountRate = cart.DiscountRate,
                DiscountAmount = cart.DiscountAmount,
                Shipping = cart.ShippingAmount,
                TaxAmount = cart.TaxAmount,
                DutiesAmount = cart.Duties,
                VatAmount = cart.Vat,
                InternationalTaxes = Store.Money(0m),
                GrandTotal = cart.TotalAmount
            };
            store.OrdersByCustomer.TryAdd(customer.Cid, new List<PastOrder>());
            store.OrdersByCustomer[customer.Cid].Add(new PastOrder
            {
                TransactionId = transactionId,
                OrderNo = $"EV-{customer.Cid}-{store.OrdersByCustomer[customer.Cid].Count + 1:0000}",
                OrderDate = DateTime.Today.ToString(OrderDateFormat, CultureInfo.InvariantCulture),
                Protocols = OrderProtocols(store, customer),
                Shipping = cart.ShippingAmount,
                TaxAmount = cart.TaxAmount,
                DiscountAmount = cart.DiscountAmount,
                DiscountRate = cart.DiscountRate,
                ReferralDiscount = Store.Money(0m),
                RefundAmount = Store.Money(0m),
                DutiesAmount = cart.Duties,
                DocketNumber = string.Empty,
                ShipCarrier = string.Empty,
                TrackingUrl = string.Empty
            });
            customer.StandingOrder = StandingOrderFrom(store, customer);
            customer.Subscriber = true;
            customer.Profile.AutoShip = true;
            customer.Profile.NextOrderShipDate = customer.StandingOrder.NextOrderDate;
            store.Carts[customer.Cid] = new Cart();
            return Reply(new PlaceOrderResponseModel
            {
                Success = true,
                Status = "Success",
                placeOrderResponseData = new PlaceOrderResponseData { ResponseCode = "PO0001", Message = "Your order has been placed.", TransactionId = transactionId }
            });
        });

        app.MapGet("/order-confirmation", (string transaction_id) =>
        {
            if (!store.PlacedOrders.TryGetValue(transaction_id ?? string.Empty, out var order))
            {
                return Reply(new OrderConfirmationResponseModel { Status = $"No order has the transaction id {transaction_id}.", OrderConfirmationResponse = new OrderConfirmationResponseData() });
            }
            return Reply(new OrderConfirmationResponseModel { Success = true, Status = "Success", OrderConfirmationResponse = order });
        });

        app.MapPost("/review", async (HttpRequest request) =>
        {
            var review = await Read<SubmitReviewRequestModel>(request);
            string problem = store.FindById(review?.Cid) == null ? CustomerNotFound
                : string.IsNullOrWhiteSpace(review.Feedback) ? "Please type in your feedback"
                : null;
            if (problem == null)
                store.Reviews.Add(review);
            return Reply(new CheckCustomerStandingOrderResponse
            {
                Success = problem == null,
                Status = problem ?? "Success",
                Data = new CheckCustomerStandingOrderResponseData { ResponseCode = problem == null ? "RV0001" : "RV0002", Message = problem ?? "Feedback submitted successfully" }
            });
        });
    }

    /// <summary>
    /// The cart's protocols with their pills, and its single supplements as one protocol with a
    /// pill for each one of their quantities, priced at them.
    /// </summary>
    static List<Protocol> OrderProtocols(Store store, Customer customer)
    {
        var cart = store.CartOf(customer.Cid);
        var protocols = cart.Protocols.Select(store.FindProtocol).Where(p => p != null).Select(p => Copy<Protocol>(p)).ToList();
        var supplements = cart.Supplements.Select(s => (supplement: store.FindSupplement(s.Key), quantity: s.Value)).Where(s => s.supplement != null).ToList();
        if (supplements.Count > 0)
            protocols.Add(new Protocol
            {
                ProtocolId = AddedSupplementsId,
                ProtocolName = "Supplements Added",
                TheWhy = "",
                Price = Store.Money(supplements.Sum(s => Store.Money(s.supplement.UnitPrice) * s.quantity)),
                Pills = supplements.SelectMany(s => Enumerable.Repeat(s.supplement, s.quantity)).Select(PillOf).ToList()
            });
        return protocols;
    }

    /// <summary>
    /// A single supplement as a pill of an order, named by its product name.
    /// </summary>
    static Pill PillOf(CatalogSupplement supplement)
    {
        var pill = Copy<Pill>(supplement);
        pill.PillName = supplement.ProductName;
        return pill;
    }

    /// <summary>
    /// The next order, 28 days on, with the cart's protocols and its single supplements; the first
    /// order's promo code does not carry over.
    /// </summary>
    static StandingOrderData StandingOrderFrom(Store store, Customer customer)
    {
        var protocols = OrderProtocols(store, customer);
        string Day(int days) => DateTime.Today.AddDays(days).ToString(OrderDateFormat, CultureInfo.InvariantCulture);
        var order = new StandingOrderData
        {
            AutoShip = true,
            Protocols = protocols,
            DiscountAmount = Store.Money(0m),
            FirstName = customer.Profile.FirstName,
            SubscriptionDate = Day(0),
            LastOrderDate = Day(0),
            NextOrderDate = Day(28),
            TrueOrderDate = Day(28),
            LastDayOrderChange = Day(23),
            TransitDays = 3,
            RestrictedShipDays = 2
        };
        Reprice(order);
        return order;
    }
}
