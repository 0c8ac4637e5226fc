// Stand-in for the Evlefen web service, which can't be had: a small ASP.NET Core server answering
// the routes the app's ServiceModule calls, with the app's own models as the JSON shapes. Its state
// (customers with password and profile, contact info, promo codes) is loaded at start from
// seed.json beside the program and then kept in memory. Listens on --urls (default
// http://localhost:5080).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Discount;
using Evlefen.BusinessObjects.Model.Login;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

BackendServer.Build(args).Run();

public static partial class BackendServer
{
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
        {
            builder.WebHost.UseUrls("http://localhost:5080");
        }
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var app = builder.Build();
        var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));

        app.MapPost("/login", async (HttpRequest request) =>
        {
            var login = await Read<LoginRequestModel>(request);
            var customer = store.FindByEmail(login?.Email);
            if (customer == null || customer.Password != login.Password)
            {
                return Reply(new LoginPageModel { Status = "Invalid email or password." });
            }
            var profile = customer.Profile;
            return Reply(new LoginPageModel
            {
                Success = true,
                Status = "Success",
                C_id = customer.Cid,
                FirstName = profile.FirstName,
                LastName = profile.LastName,
                RecommendationsUrl = profile.RecommendationsUrl,
                MedicationsUrl = profile.MedicationsUrl,
                BrochureUrl = profile.BrochureUrl,
                Subscriber = customer.Subscriber,
                AutoShip = profile.AutoShip
            });
        });

        app.MapPost("/forgot-password", async (HttpRequest request) =>
        {
            string email = (await Read<Newtonsoft.Json.Linq.JObject>(request))?.Value<string>("email")?.Trim();
            var customer = store.FindByEmail(email);
            if (customer == null)
            {
                return Reply(new LoginPageModel { Status = "Unknown email", Data = new LoginData { Message = $"No account was found for {email}." } });
            }
            Console.WriteLine($"password reset link sent to {customer.Profile.Email}");
            return Reply(new LoginPageModel
            {
                Success = true,
                Status = "Success",
                Data = new LoginData { Message = $"A link to reset your password has been sent to {customer.Profile.Email}." }
            });
        });

        app.MapGet("/contact-info", () => Reply(new ContactUsModel { Success = true, Status = "Success", Data = store.ContactInfo }));

        app.MapGet("/discount", (string promocode) =>
        {
            var code = store.PromoCodes.FirstOrDefault(p => string.Equals(p.Code, promocode?.Trim(), StringComparison.OrdinalIgnoreCase));
            if (code == null)
            {
                return Reply(new DiscountResponseModel
                {
                    Status = "Invalid promo code",
                    Data = new DiscountResponseData { SiteMessage = $"The promo code {promocode} is not valid." }
                });
            }
            return Reply(new DiscountResponseModel { Success = true, Status = "Success", Data = code });
        });

        app.MapGet("/pill-information", (string c_id) =>
        {
            var customer = store.FindById(c_id);
            if (customer == null)
            {
                return Reply(new LandingPageModel { Status = "Customer not found", Data = new LandingPageData() });
            }
            return Reply(new LandingPageModel
            {
                Success = true,
                Status = "Success",
                Data = new LandingPageData { ProfileInformation = customer.Profile, CustomerCareTimings = store.CustomerCareTimings, PackInformation = customer.Pack }
            });
        });

        MapAssessment(app, store);
        MapCheckout(app, store);
        MapProgram(app, store);
        MapAccount(app, store);
        MapOrders(app, store);
        MapCheckIns(app, store);
        MapHome(app, store);
        return app;
    }

    // The routes of each area of the app, each in its own file.
    static partial void MapAssessment(WebApplication app, Store store);
    static partial void MapCheckout(WebApplication app, Store store);
    static partial void MapProgram(WebApplication app, Store store);
    static partial void MapAccount(WebApplication app, Store store);
    static partial void MapOrders(WebApplication app, Store store);
    static partial void MapCheckIns(WebApplication app, Store store);
    static partial void MapHome(WebApplication app, Store store);

    /// <summary>
    /// Replies with the model as the app reads it (Newtonsoft.Json and the models' JSON names).
    /// </summary>
    static IResult Reply(object model) => Results.Text(JsonConvert.SerializeObject(model), "application/json");

    static async Task<T> Read<T>(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
    }
}
