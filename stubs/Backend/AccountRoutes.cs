// Stand-in service routes of the account screens: the customer's shipping and billing addresses and
// card on file, the password change and deleting the account (a code is "e-mailed", i.e. printed,
// then verified).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Address;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.BusinessObjects.Model.ChangePassword;
using Evlefen.BusinessObjects.Model.Checkout.OrderConfirmation;
using Evlefen.BusinessObjects.Model.DeleteAccount;
using Evlefen.BusinessObjects.Model.Payment;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static partial class BackendServer
{
    const string CustomerNotFound = "Customer not found";

    static partial void MapAccount(WebApplication app, Store store)
    {
        app.MapGet("/billing-shipping", (string c_id) =>
        {
            var customer = store.FindById(c_id);
            if (customer == null)
            {
                return Reply(new PayBillShipModel { Status = CustomerNotFound, Data = new PayBillShipData() });
            }
            var card = customer.Card == null ? null : new CardDetails
            {
                CardNumber = LastFour(customer.Card).PadLeft(customer.Card.CardNumber.Length, 'X'),
                CardType = customer.Card.CardType,
                ExpirationDate = customer.Card.ExpirationDate
            };
            return Reply(new PayBillShipModel
            {
                Success = true,
                Status = "Success",
                Data = new PayBillShipData { Shipping = customer.Shipping ?? new CustomerAddressModel(), Carddetails = card, AutoShip = customer.Profile.AutoShip }
            });
        });

        app.MapGet("/billing", (string c_id) =>
        {
            var customer = store.FindById(c_id);
            if (customer?.Billing == null)
            {
                return Reply(new BillingDetailsResponse { Status = CustomerNotFound, BillingData = new BillingData { ResponseMessage = CustomerNotFound } });
            }
            var billing = Copy<BillingData>(customer.Billing);
            billing.CardDetails = new CardDetails { CardNumber = LastFour(customer.Card), CardType = customer.Card?.CardType, ExpirationDate = customer.Card?.ExpirationDate };
            return Reply(new BillingDetailsResponse { Success = true, Status = "Success", BillingData = billing });
        });

        app.MapPost("/shipping-address", async (HttpRequest request) =>
            SaveAddress(store, await Read<CustomerAddressModel>(request), "shipping", (customer, address) => customer.Shipping = address));

        app.MapPost("/billing-address", async (HttpRequest request) =>
            SaveAddress(store, await Read<CustomerAddressModel>(request), "billing", (customer, address) => customer.Billing = address));

        app.MapPost("/card", async (HttpRequest request) =>
        {
            var card = await Read<SubmitCardDetailsRequestModel>(request);
            var customer = store.FindById(card?.Cid);
            string problem = customer == null ? CustomerNotFound : CardProblem(card);
            if (problem != null)
            {
                return Reply(new SubmitCardDetailsResponseModel { Status = problem, Data = new SubmitCardDetailsResponseData { Message = problem } });
            }
            customer.Card = new CardDetails { CardNumber = card.CardNumber, CardType = CardType(card.CardNumber), ExpirationDate = card.ExpirationDate };
            return Reply(new SubmitCardDetailsResponseModel
            {
                Success = true,
                Status = "Success",
                Data = new SubmitCardDetailsResponseData { Message = $"Your card ending in {LastFour(customer.Card)} has been saved." }
            });
        });

        app.MapPost("/change-password", async (HttpRequest request) =>
        {
            var change = await Read<ChangePasswordRequestModel>(request);
            var customer = store.FindById(change?.Cid);
            string message = customer == null ? CustomerNotFound
                : customer.Password != change.OldPassword ? "Your current password is incorrect."
                : string.IsNullOrEmpty(change.NewPassword) ? "Please enter a new password."
                : null;
            if (message != null)
            {
                return Reply(new ChangePasswordResponseModel { Status = message, Data = new ChangePassData { ResponseCode = "CP0002", Message = message } });
            }
            customer.Password = change.NewPassword;
            return Reply(new ChangePasswordResponseModel
            {
                Success = true,
                Status = "Success",
                Data = new ChangePassData { ResponseCode = "CP0001", Message = "Your password has been changed." }
            });
        });

        app.MapPost("/account/delete-code", async (HttpRequest request) =>
        {
            var customer = store.FindById((await Read<JObject>(request))?.Value<string>("c_id"));
            if (customer == null)
            {
                return Reply(AccountReply(false, CustomerNotFound));
            }
            customer.DeleteCode = Random.Shared.Next(100000, 1000000).ToString();
            Console.WriteLine($"delete account code {customer.DeleteCode} sent to {customer.Profile.Email}");
            return Reply(AccountReply(true, $"A code has been sent to {customer.Profile.Email}."));
        });

        app.MapPost("/account/verify", async (HttpRequest request) =>
        {
            var customer = CodeHolder(store, await Read<DeleteAccRequestModel>(request), out string problem);
            return Reply(customer == null ? AccountReply(false, problem) : AccountReply(true, "The code is verified."));
        });

        app.MapPost("/account/delete", async (HttpRequest request) =>
        {
            var customer = CodeHolder(store, await Read<DeleteAccRequestModel>(request), out string problem);
            if (customer == null)
            {
                return Reply(AccountReply(false, problem));
            }
            store.Customers.Remove(customer);
            return Reply(AccountReply(true, "Your account has been deleted."));
        });
    }

    /// <summary>
    /// Keeps the address as the customer's shipping or billing address, once it is complete.
    /// </summary>
    static IResult SaveAddress(Store store, CustomerAddressModel sent, string kind, Action<Customer, CustomerAddressModel> keep)
    {
        var customer = store.FindById(sent?.C_id);
        string problem = customer == null ? CustomerNotFound
            : new[] { sent.FirstName, sent.LastName, sent.Address1, sent.City, sent.State, sent.ZipCode, sent.CountryCode }.Any(string.IsNullOrWhiteSpace) ? "Please fill in the whole address."
            : sent.CountryCode == "US" && !Regex.IsMatch(sent.ZipCode.Trim(), @"^\d{5}(-\d{4})?$") ? "Please enter a valid zip code."
            : null;
        if (problem != null)
        {
            return Reply(new EditAddressResponseModel { Status = problem, Data = new EditAddressData { StatusCode = System.Net.HttpStatusCode.OK, Message = problem } });
        }
        var old = kind == "shipping" ? customer.Shipping : customer.Billing;
        string countryName = sent.CountryName ?? (old?.CountryCode == sent.CountryCode ? old.CountryName : sent.CountryCode);
        keep(customer, new CustomerAddressModel
        {
            C_id = customer.Cid,
            FirstName = sent.FirstName.Trim(),
            LastName = sent.LastName.Trim(),
            Address1 = sent.Address1.Trim(),
            Address2 = sent.Address2?.Trim() ?? string.Empty,
            City = sent.City.Trim(),
            State = sent.State,
            ZipCode = sent.ZipCode.Trim(),
            CountryCode = sent.CountryCode,
            CountryName = store.Countries.FirstOrDefault(c => c.CountryCode == sent.CountryCode)?.CountryName ?? countryName
        });
        return Reply(new EditAddressResponseModel
        {
            Success = true,
            Status = "Success",
            Data = new EditAddressData { Success = true, StatusCode = System.Net.HttpStatusCode.OK, Message = $"Your {kind} address has been updated." }
        });
    }

    /// <summary>
    /// The reason a card can't be kept, or null: a name, a number that passes the Luhn check, an
    /// expiry ("YYYY-MM") not yet past and a 3 or 4 digit CVV.
    /// </summary>
    static string CardProblem(SubmitCardDetailsRequestModel card)
    {
        if (string.IsNullOrWhiteSpace(card.CardName))
            return "Please enter the name on the card.";
        string number = card.CardNumber ?? string.Empty;
        int luhn = number.Reverse().Select((c, i) => i % 2 == 0 ? c - '0' : (c - '0') * 2 - ((c - '0') * 2 > 9 ? 9 : 0)).Sum();
        if (!Regex.IsMatch(number, @"^\d{12,19}$") || luhn % 10 != 0)
            return "The card number is not valid.";
        var expiry = Regex.Match(card.ExpirationDate ?? string.Empty, @"^(\d{4})-(\d{2})$");
        int month = expiry.Success ? int.Parse(expiry.Groups[2].Value) : 0;
        if (month < 1 || month > 12 || new DateTime(int.Parse(expiry.Groups[1].Value), month, 1).AddMonths(1) <= DateTime.Today)
            return "The card has expired or its expiration date is not valid.";
        if (!Regex.IsMatch(card.CardCode ?? string.Empty, @"^\d{3,4}$"))
            return "The card's security code (CVV) is not valid.";
        return null;
    }

    static string CardType(string number) => number[0] switch
    {
        '3' => "American Express",
        '4' => "Visa",
        '5' => "Mastercard",
        '6' => "Discover",
        _ => "Card"
    };

    static string LastFour(CardDetails card) => card?.CardNumber?.Length >= 4 ? card.CardNumber.Substring(card.CardNumber.Length - 4) : string.Empty;

    /// <summary>
    /// The customer whose last sent code is the one in the request, or null with the reason.
    /// </summary>
    static Customer CodeHolder(Store store, DeleteAccRequestModel request, out string problem)
    {
        var customer = store.FindById(request?.Cid);
        problem = customer == null ? CustomerNotFound
            : customer.DeleteCode == null || customer.DeleteCode != request.AuthCode?.Trim() ? "The code is not correct. Please check the code we sent you."
            : null;
        return problem == null ? customer : null;
    }

    static CheckCustomerStandingOrderResponse AccountReply(bool success, string message) => new CheckCustomerStandingOrderResponse
    {
        Success = success,
        Status = success ? "Success" : message,
        Data = new CheckCustomerStandingOrderResponseData { ResponseCode = success ? "DA0001" : "DA0002", Message = message }
    };
}

public partial class Store
{
    /// <summary>
    /// Seed only: the addresses, card and standing order of customers already loaded, keyed by customer id.
    /// </summary>
    [JsonProperty("accounts")]
    Dictionary<string, JObject> Accounts
    {
        set
        {
            foreach (var account in value)
                JsonConvert.PopulateObject(account.Value.ToString(), FindById(account.Key));
        }
    }
}

public partial class Customer
{
    [JsonProperty("shipping")]
    public CustomerAddressModel Shipping { get; set; }

    [JsonProperty("billing")]
    public CustomerAddressModel Billing { get; set; }

    /// <summary>
    /// The card on file, with its whole number; replies show only its last four digits.
    /// </summary>
    [JsonProperty("card")]
    public CardDetails Card { get; set; }

    /// <summary>
    /// The last code sent to delete the account.
    /// </summary>
    [JsonIgnore]
    public string DeleteCode { get; set; }
}
