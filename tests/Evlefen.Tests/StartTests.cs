/*
 * Walks a fresh phone from the welcome page through login and the terms to the tabbed home against
 * a backend shared by the class, and checks that a wrong password leaves it on the login page with
 * an alert. Each test builds its own phone, so settings never carry over between tests.
 */
using Xunit;

namespace Evlefen.Tests
{
    /// <summary>
    /// The start of the app on the stand-in host: a new user sees Welcome; a seeded customer signs in, accepts the
    /// terms and reaches the tabbed home.
    /// </summary>
    public class StartTests : IClassFixture<BackendFixture>
    {
        readonly BackendFixture backend;

        public StartTests(BackendFixture backend) => this.backend = backend;

        [Fact]
        public void CustomerSignsInAcceptsTheTermsAndSeesTheTabbedHome()
        {
            using var phone = new Phone(backend);
            Assert.Contains("WelcomePage", phone.Show());

            phone.Do("tap SIGN IN");
            Assert.Contains("LoginPage", phone.Show());
            phone.Do("type Enter your email address jane@example.com");
            phone.Do("type PassEntry Vitamins#1");
            // SIGN IN is tapped twice: on Welcome it opens login, on login it submits the entered
            // credentials.
            Assert.Contains("TermsConditionsPage", phone.Do("tap SIGN IN"));

            phone.Do("tap AgreeCheckbox");
            phone.Do("tap " + strings.strAcceptContinue);
            Assert.Contains("tabs: [Order] Nutritionist Account", phone.Show());
            // Accepting the terms stores the signed-in customer's id in settings.
            Assert.Equal("100234", phone.Settings.GetValueOrDefault("CustomerID", ""));
        }

        [Fact]
        public void WrongPasswordShowsTheAlertAndStaysOnLogin()
        {
            using var phone = new Phone(backend);
            phone.Do("tap SIGN IN");
            phone.Do("type Enter your email address jane@example.com");
            phone.Do("type PassEntry wrong");
            // The host prints an alert line when a page raises one, here the refused login.
            Assert.Contains("alert: ", phone.Do("tap SIGN IN"));
            Assert.Contains("LoginPage", phone.Show());
        }
    }
}
