/*
 * Checks the signed-in home, whose main page is a MenuPage flyout; the pages opened from its rows
 * go into its Detail. Most tests start through Phone.Returning with a stored customer id and share
 * one backend through the class fixture. They navigate with text commands and then check the
 * screen text, the phone's settings and the flyout state. Customer 100234 is the default with full
 * data, 100318 has a ship date in another format, and 999 is not known to the backend.
 */
using Evlefen.Views.MasterDetail;
using Xamarin.Forms;
using Xunit;

namespace Evlefen.Tests
{
    /// <summary>
    /// The signed-in home: the flyout container with the landing page and the side menu, and the
    /// contact, chat, brochure, referral credits and medications pages it opens.
    /// </summary>
    public class HomeTests : IClassFixture<BackendFixture>
    {
        readonly BackendFixture backend;

        public HomeTests(BackendFixture backend) => this.backend = backend;

        /// <summary>
        /// Starts the phone as a customer already stored on it. The default, 100234, is the one
        /// whose data most assertions expect.
        /// </summary>
        Phone SignedIn(string customerId = "100234") => Phone.Returning(backend, customerId);

        // The header's home icon, as a tap on it runs it.
        static void TapHome(Phone phone)
        {
            ((BaseViewModel)phone.Screen.BindingContext).ClickHome.Execute(null);
            // Lets the navigation the command started finish before the screen is read.
            phone.Host.Settle();
        }

        [Fact]
        public void LandingGreetsTheCustomerAndLogoutClearsTheKeys()
        {
            using var phone = SignedIn();
            Assert.IsType<MenuPage>(phone.Host.App.MainPage);
            var screen = phone.Show();
            Assert.Contains("LandingPage", screen);
            Assert.Contains(", Jane", screen);
            Assert.Contains("January 15, 2027", screen); // the standing order's ship date
            // Loading the landing stores this customer's medications URL, with the customer id as
            // its query.
            Assert.Equal("https://www.evlefen.example/medications/?cid=100234", phone.Settings.GetValueOrDefault("MedicationsUrl", ""));

            Assert.Contains("Are you sure you want to logout?", phone.Do("tap Logout"));
            Assert.Contains("WelcomePage", phone.Do("answer Yes"));
            // Logout empties CustomerID, keeps the old id as OldCustomerID and resets DataLoaded.
            Assert.Equal("", phone.Settings.GetValueOrDefault("CustomerID", ""));
            Assert.Equal("100234", phone.Settings.GetValueOrDefault("OldCustomerID", ""));
            Assert.False(phone.Settings.GetValueOrDefault("DataLoaded", false));
            // Once logged out there is no flyout, and back cannot return to the landing.
            Assert.Contains("no menu on screen", phone.Do("menu"));
            Assert.DoesNotContain("LandingPage", phone.Do("back"));
            Assert.Equal("WelcomePage", phone.Screen.GetType().Name);
        }

        [Fact]
        public void ShipDateInAnotherFormatStillLoadsTheLandingAndHidesTheProgress()
        {
            using var phone = SignedIn("100318"); // ship date 2027-01-15
            Assert.Contains(", Mira", phone.Show());
            // The landing must finish loading with the progress indicator off, even though the
            // date has a different format.
            Assert.False(phone.Host.Busy);
        }

        [Fact]
        public void BackOnTheLandingPageExitsOnlyWhenPressedTwice()
        {
            using var phone = SignedIn();
            // The first back only shows a toast. The second sends the app to the background.
            Assert.Contains("toast: Press back again to exit", phone.Do("back"));
            Assert.Contains("(the app goes to the background)", phone.Do("back"));
        }

        [Fact]
        public void MenuRowsOpenTheirPagesInTheDetailAndHomeComesBack()
        {
            using var phone = SignedIn();
            var menu = (MenuPage)phone.Host.App.MainPage;

            phone.Do("tap Account"); // the landing icon opens the menu on the account section
            Assert.True(menu.IsPresented);
            var screen = phone.Show();
            Assert.Contains("Label: Address", screen);
            // Opening on the account section shows its rows and hides the check-in rows such as
            // Sleep.
            Assert.DoesNotContain("Label: Sleep", screen);

            Assert.Contains("BillingShippingPage", phone.Do("tap Address"));
            // Picking a row closes the flyout, so menu is sent again before each following row.
            Assert.False(menu.IsPresented);
            phone.Do("menu");
            Assert.Contains("ChangePasswordPage", phone.Do("tap Password"));

            phone.Do("menu");
            // Check-Ins opens a submenu, and Sleep is picked from it.
            phone.Do("tap Check-Ins");
            Assert.Contains("CheckInPageV2", phone.Do("tap Sleep"));
            phone.Do("menu");
            Assert.Contains("ContactUsPage", phone.Do("tap Contact Us"));
            // Detail pages sit inside a NavigationPage.
            Assert.IsType<NavigationPage>(menu.Detail);

            TapHome(phone);
            Assert.IsType<LandingPage>(phone.Screen);
            // Going home leaves the landing page as the only page on the detail stack.
            Assert.Single(menu.Detail.Navigation.NavigationStack);
        }

        [Fact]
        public void ContactUsCallsMailsAndChatsWithTheServiceValues()
        {
            using var phone = SignedIn();
            phone.Do("tap Contact Us");
            Assert.Contains("5:00 AM to 6:00 PM PST.", phone.Show());
            // Each button acts on the contact values shown on the page: a number to dial, an
            // address to mail and a chat link.
            Assert.Contains("dial +1 555 0100", phone.Do("tap BtnCall"));
            Assert.Contains("compose mail to care@evlefen.example", phone.Do("tap BtnEmail"));
            Assert.Contains("opened https://support.evlefen.example/chat", phone.Do("tap BtnChat"));
            Assert.Contains("LandingPage", phone.Do("back"));
        }

        [Fact]
        public void ChatTabOfTheTabbedHomeShowsTheChatUrl()
        {
            // Signing in with email and password, rather than a stored id, leads to the tabbed
            // home, which has the Nutritionist tab.
            using var phone = Phone.SignedIn(backend, "jane@example.com", "Vitamins#1");
            phone.Do("tab Nutritionist");
            Assert.Contains("WebView #webview: https://support.evlefen.example/chat", phone.Show());
        }

        [Fact]
        public void BrochureAndMedicationsShowTheCustomersPages()
        {
            using var phone = SignedIn();
            phone.Do("menu");
            phone.Do("tap My Orders");
            phone.Do("tap My Brochure");
            // The brochure URL is the same for everyone. The medications URL carries this
            // customer's id, the value stored when the landing loaded.
            Assert.Contains("WebView #BrochureWebView: https://www.evlefen.example/brochure/", phone.Show());
            phone.Do("menu");
            phone.Do("tap My Medications");
            Assert.Contains("WebView #MedicationsWebView: https://www.evlefen.example/medications/?cid=100234", phone.Show());
            Assert.Contains("LandingPage", phone.Do("back"));
        }

        [Fact]
        public void CreditsListsTheUnusedCreditsSoonestFirstAndTheFirstWillApply()
        {
            using var phone = SignedIn();
            phone.Do("menu");
            phone.Do("tap My Account");
            phone.Do("tap Credits");
            var screen = phone.Show();
            Assert.Contains("WebView: html", screen);
            // Carriage returns are removed and a newline is appended so the whole block can be
            // matched in order. The Jan 15 credit comes before the Feb 15 one, and only the first
            // carries the will-apply line.
            Assert.Contains("Label: $10.00\nLabel: Referral\nLabel: Jan 15, 2027\nLabel: Will apply to your next order\nLabel: $20.00\nLabel: Referral\nLabel: Feb 15, 2027\n", screen.Replace("\r", "") + "\n");
            // A credit dated Nov 15, 2026 must be left out of the list.
            Assert.DoesNotContain("Nov 15, 2026", screen);
        }

        [Fact]
        public void UnknownCustomerGetsTheServiceMessageOnTheLandingPageAndASyncProblemForCredits()
        {
            using var phone = SignedIn("999");
            var screen = phone.Show();
            // For an unknown customer the landing stops at an alert and shows no customer name.
            Assert.Contains("(waiting for an answer to the alert)", screen);
            Assert.DoesNotContain("Jane", screen);
            phone.Do("answer OK");
            phone.Do("menu");
            phone.Do("tap My Account");
            // Credits reports the sync problem and shows no upcoming credits.
            Assert.Contains(strings.ProblemInSync, phone.Do("tap Credits"));
            Assert.DoesNotContain("Upcoming credits", phone.Show());
        }
    }
}
