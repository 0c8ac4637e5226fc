/*
 * Calls the service module directly against a backend shared by the class and checks the models
 * callers read: login, contact info with its promo banner, and what comes back when nothing
 * answers at the base address. Every failure asserted here still returns a model, often with HTTP
 * 200, so callers must look at Status or Success rather than the HTTP code alone.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Login;
using Xamarin.Forms;
using Xunit;

namespace Evlefen.Tests
{
    public class ServiceModuleTests : IClassFixture<BackendFixture>
    {
        /// <summary>
        /// xUnit builds a new instance per test, so the constructor below runs before every test.
        /// </summary>
        readonly IServiceModule service = new ServiceModule();

        // Phones of other tests may have put their own settings in place: point these at this class's backend.
        public ServiceModuleTests(BackendFixture backend) => DependencyService.Get<ISettingsService>().AddOrUpdateValue("ApiBaseUrl", backend.Url);

        // The login page: HTTP 200 either way; only Status "Success" lets the customer in.
        [Fact]
        public async Task LoginAcceptsTheRightPasswordOnly()
        {
            // The email differs from the seeded one only in case and is still accepted.
            var right = await service.CheckIfValidUser(new LoginRequestModel { Email = "Jane@example.com", Password = "Vitamins#1", ApiVersion = 2 });
            Assert.Equal(HttpStatusCode.OK, right.StatusCode);
            Assert.Equal("Success", right.Status);
            Assert.Equal("100234", right.C_id);
            Assert.Equal("Jane", right.FirstName);
            Assert.True(right.AutoShip);

            // A password differing only in case is refused.
            var wrong = await service.CheckIfValidUser(new LoginRequestModel { Email = "jane@example.com", Password = "vitamins#1", ApiVersion = 2 });
            // A refused login is still HTTP 200; only Status tells it apart.
            Assert.Equal(HttpStatusCode.OK, wrong.StatusCode);
            Assert.NotEqual("Success", wrong.Status);
            Assert.Null(wrong.C_id);
        }

        // The welcome page: the contact info names the app's promo code, whose banner is then shown.
        [Fact]
        public async Task ContactInfoLeadsToThePromoCodeBanner()
        {
            var contact = await service.GetContactInfo();
            Assert.Equal(HttpStatusCode.OK, contact.StatusCode);
            Assert.True(contact.Success);
            Assert.Equal("+1 555 0100", contact.Data.Phone);

            // The promo code is taken from the contact info, so the banner follows whatever code
            // the backend names.
            var discount = await service.GetDiscountDetailsAsync(contact.Data.AppPromocode);
            Assert.True(discount.Success);
            Assert.Equal("Welcome! Take 20% off your first month with WELCOME20.", discount.Data.BannerPopupMessage);

            var unknown = await service.GetDiscountDetailsAsync("NOSUCHCODE");
            Assert.Equal(HttpStatusCode.OK, unknown.StatusCode);
            Assert.False(unknown.Success);
        }

        // With the server down the callers still get a model to read: a status to show and Data.Message.
        [Fact]
        public async Task ServerDownGivesAReadableFailure()
        {
            var settings = DependencyService.Get<ISettingsService>();
            string url = settings.GetValueOrDefault("ApiBaseUrl", string.Empty);
            // Port 0 lets the system choose a free port; stopping the listener right away leaves
            // nothing listening there.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            settings.AddOrUpdateValue("ApiBaseUrl", $"http://127.0.0.1:{port}/");
            try
            {
                var contact = await service.GetContactInfo();
                // A refused connection comes back as a model marked ServiceUnavailable rather than
                // as an exception.
                Assert.Equal(HttpStatusCode.ServiceUnavailable, contact.StatusCode);
                Assert.False(contact.Success);
                Assert.False(string.IsNullOrEmpty(contact.Status));
                // The same text goes into Data.Message, so pages that show Data.Message get a
                // readable failure.
                Assert.Equal(contact.Status, contact.Data.Message);

                var login = await service.CheckIfValidUser(new LoginRequestModel { Email = "jane@example.com", Password = "Vitamins#1" });
                Assert.Equal(HttpStatusCode.ServiceUnavailable, login.StatusCode);
                Assert.NotEqual("Success", login.Status);
            }
            finally
            {
                // The settings object is shared through DependencyService, so the real address is
                // put back even when an assertion fails.
                settings.AddOrUpdateValue("ApiBaseUrl", url);
            }
        }
    }
}
