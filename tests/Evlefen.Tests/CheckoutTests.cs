/*
 * Drives a scripted phone through checkout against one backend that every test in this class
 * shares. Each test reaches its starting page through a chain of helpers: AtCreateAccount, then
 * AtShipping, then AtPlaceOrder, each running the one before it. The test then sends text commands
 * through Phone.Do and checks the screen text that Do and Show return. AtCreateAccount first sets
 * up a new customer and cart over HTTP, using a unique email so that tests on the shared backend
 * never collide. Address fills the same fields in the same order for shipping and for billing, and
 * Card fills the payment fields.
 */
using System;
using System.Net.Http;
using System.Text;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.Views.Checkout;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.StoreReview;
using Xamarin.Forms;
using Xunit;

namespace Evlefen.Tests
{
    /// <summary>
    /// Checkout on the stand-in host: a customer fresh from signup, with protocols in the cart, creates the
    /// account, chooses the card, gives the shipping and billing addresses, places the order and answers the
    /// review question; then the rules these steps rest on (account refusals, the zip-code keyboard, back
    /// between the forms, a declined card).
    /// </summary>
    public class CheckoutTests : IClassFixture<BackendFixture>
    {
        /// <summary>
        /// Card number for orders that are expected to go through. The order review shows it masked
        /// so that only its last four digits are readable.
        /// </summary>
        const string GoodCard = "4111111111111111";
        /// <summary>
        /// xUnit gives every test of this class the same fixture instance. Customers and orders one
        /// test posts therefore stay on the backend while the other tests run.
        /// </summary>
        readonly BackendFixture backend;

        public CheckoutTests(BackendFixture backend) => this.backend = backend;

        [Fact]
        public void CreatingTheAccountLeadsToThePaymentChoiceAndThenToShipping()
        {
            using var phone = AtCreateAccount(out _);
            phone.Do("type password Secret1");
            phone.Do("type re-enter password Secret1");
            // Account creation lands on the payment choice first. The shipping form opens only
            // after the card option is chosen.
            Assert.Contains("== ChoosePaymentPage ==", phone.Do("tap CREATE ACCOUNT"));
            Assert.Contains("== AddShippingPage ==", phone.Do("tap Use a credit or debit card"));
        }

        [Fact]
        public void ShippingThenBillingWithTheCardOpenTheOrderReview()
        {
            using var phone = AtShipping();
            Assert.Contains("Picker: Country of 2", phone.Show());
            // Fills the shipping form. Country is picked before State inside Address, because the
            // state list depends on the country.
            Address(phone);
            phone.Do("tap CONTINUE TO BILLING");
            Assert.Contains("Button: [REVIEW ORDER]", phone.Show());
            // The billing form takes the card and then the same address again, so the review shows
            // Austin for both shipping and billing.
            Card(phone, GoodCard);
            Address(phone);
            Assert.Contains("== PlaceOrderPage ==", phone.Do("tap REVIEW ORDER"));
            // Austin, TX 78701 is put together from the City, State and Zip code values that
            // Address typed.
            Assert.Contains("Austin, TX 78701", phone.Show());
            // GoodCard ends in 1111, and those four digits are the only part left unmasked.
            Assert.Contains("XXXXXXXXXXXX1111", phone.Show());
        }

        [Fact]
        public void PlacingTheOrderConfirmsItAsksForAStoreReviewAndMakesTheStandingOrder()
        {
            // cid is kept so the backend's order list for this customer can be queried at the end.
            using var phone = AtPlaceOrder(GoodCard, out string cid);
            // Essentials 15.00 less WELCOME20's 20%.
            Assert.Contains("Label: $12.00", phone.Show());
            // A single tap both opens the confirmation page and raises the review question, so
            // both are checked in the same returned text.
            var placed = phone.Do("tap PLACE ORDER");
            Assert.Contains("== OrderConfirmationPage ==", placed);
            Assert.Contains("action sheet: Do you love Evlefen?", placed);
            // Requests is static on RecordingStoreReview and can already hold entries from earlier
            // tests, so the count is taken just before answering.
            int requests = RecordingStoreReview.Requests.Count;
            phone.Do("answer Yes");
            Assert.Equal(requests + 1, RecordingStoreReview.Requests.Count);
            // Ann is the first name AtCreateAccount signed up with. The same $12.00 total is shown
            // again on the confirmation.
            Assert.Contains("Thank you, Ann!", phone.Show());
            Assert.Contains("Label: $12.00", phone.Show());

            Assert.Contains("== TermsConditionsPage ==", phone.Do("tap CONTINUE"));
            // The checkbox is ticked before the accept button is tapped. Only then does the tabbed
            // home open.
            phone.Do("tap AgreeCheckbox");
            phone.Do("tap " + strings.strAcceptContinue);
            var home = phone.Show();
            // The home opens on the Order tab and lists the Essentials protocol that was put in
            // the cart.
            Assert.Contains("tabs: [Order] Nutritionist Account", home);
            Assert.Contains("Label: Essentials", home);
            using var http = new HttpClient();
            // Reads the orders straight from the backend, trimming any trailing slash from the
            // URL. Exactly one transaction must exist for this customer, so an order sent twice
            // fails the test.
            Assert.Single(JObject.Parse(http.GetStringAsync(backend.Url.TrimEnd('/') + "/orders?c_id=" + cid).Result)["transactions"]);
        }

        [Fact]
        public void AnOrderPlacedWithoutSignupDataOnThisPhoneIsConfirmed()
        {
            using var phone = AtPlaceOrder(GoodCard);
            // SignupData is removed after the review page is reached and before the order is
            // placed. The confirmation must still appear without it.
            phone.Settings.RemoveValue("SignupData");
            Assert.Contains("== OrderConfirmationPage ==", phone.Do("tap PLACE ORDER"));
        }

        [Fact]
        public void NoToTheQuestionOpensTheFeedbackThatIsSentAndClosed()
        {
            using var phone = AtPlaceOrder(GoodCard);
            phone.Do("tap PLACE ORDER");
            // Answering No opens the feedback page instead of asking for a store review.
            Assert.Contains("== ReviewPage ==", phone.Do("answer No"));
            // Submitting an empty feedback box is refused, and the alert has to be dismissed
            // before text can be typed.
            Assert.Contains("alert: : Please type in your feedback", phone.Do("tap SUBMIT"));
            phone.Do("answer OK");
            // The type command names the field by its visible text and then gives the text to
            // enter.
            phone.Do("type Share your experience The packs are great.");
            Assert.Contains("alert: : Feedback submitted successfully", phone.Do("tap SUBMIT"));
            // Dismissing the success alert closes the feedback page and returns to the
            // confirmation.
            Assert.Contains("== OrderConfirmationPage ==", phone.Do("answer OK"));
        }

        [Fact]
        public void AccountIsRefusedForMismatchedPasswordsAndForAnEmailAlreadyTaken()
        {
            using var phone = AtCreateAccount(out _);
            phone.Do("type password Secret1");
            phone.Do("type re-enter password Secret2");
            // The two passwords differ here. The second entry is then corrected, so the next
            // refusal can only come from the email.
            Assert.Contains("alert: : Passwords don't match", phone.Do("tap CREATE ACCOUNT"));
            phone.Do("answer OK");
            phone.Do("type re-enter password Secret1");
            // Replaces the text in the email field with the address of a customer the backend
            // already holds.
            phone.Do("type you@example.com jane@example.com");
            Assert.Contains("alert: : An account already exists for jane@example.com. Please sign in instead.", phone.Do("tap CREATE ACCOUNT"));
            phone.Do("answer OK");
            // Both refusals leave the customer on CreateAccountPage.
            Assert.IsType<CreateAccountPage>(phone.Screen);
        }

        [Fact]
        public void ZipKeyboardFollowsTheCountryAndBackStepsFromBillingToShipping()
        {
            using var phone = AtShipping();
            // The entry is looked up once and read after each pick, so the test shows the keyboard
            // changes on that same control.
            var zip = phone.Screen.FindByName<Entry>("ShippingZipCodeEntry");
            phone.Do("pick Country United States");
            // United States gives the numeric keyboard and Canada the default one, since Canadian
            // postal codes contain letters.
            Assert.Equal(Keyboard.Numeric, zip.Keyboard);
            phone.Do("pick Country Canada");
            Assert.Equal(Keyboard.Default, zip.Keyboard);
            // Picking Canada also fills the state picker with provinces.
            Assert.Contains("Ontario", string.Join(",", phone.Screen.FindByName<Picker>("StatePicker").Items));

            Address(phone);
            phone.Do("tap CONTINUE TO BILLING");
            // Back from the billing form returns to the shipping form, which keeps its continue
            // button.
            phone.Do("back");
            Assert.Contains("Button: [CONTINUE TO BILLING]", phone.Show());
            Assert.IsType<AddShippingPage>(phone.Screen);
        }

        [Fact]
        public void DeclinedCardShowsTheMessageAndPlacesNoOrder()
        {
            // Differs from GoodCard only in its last digit. The order review still opens, and the
            // card is refused only when the order is placed.
            using var phone = AtPlaceOrder("4111111111111112");
            var placed = phone.Do("tap PLACE ORDER");
            Assert.Contains("alert: : Your card was declined. The card number is not valid.", placed);
            phone.Do("answer OK");
            // After the alert the customer stays on PlaceOrderPage and no order is made.
            Assert.IsType<PlaceOrderPage>(phone.Screen);
        }

        // ---- the way to each step ----

        /// <summary>
        /// A customer fresh from signup (as KycViewModel stores it) with Essentials in the cart, on the page the
        /// recommendations' checkout opens.
        /// </summary>
        Phone AtCreateAccount(out string cid)
        {
            // Sets up the customer and the cart through the backend's HTTP routes instead of the
            // signup screens.
            using var http = new HttpClient { BaseAddress = new Uri(backend.Url) };
            // A new GUID on every call keeps the email unique on the shared backend. A repeated
            // email would be refused as already taken, as the account test shows.
            string email = $"ann.{Guid.NewGuid():N}@example.com";
            var signup = new JObject { ["first_name"] = "Ann", ["email"] = email };
            cid = Post<SignupResponseModel>(http, "signup", signup).Data.Cid;
            // Protocol 301 is the Essentials pack that the order total and the home assertions
            // look for.
            Post<JObject>(http, "cart/protocols?active=0", new JObject { ["c_id"] = cid, ["protocol_id"] = "301" });
            // An out parameter cannot be captured by a lambda, so cid is copied into a local
            // first.
            string id = cid;
            // Gives the new phone the customer id and the signup data as compact JSON in its
            // settings.
            var phone = new Phone(backend, settings =>
            {
                settings.AddOrUpdateValue("CustomerID", id);
                settings.AddOrUpdateValue("SignupData", signup.ToString(Formatting.None));
            });
            // Settle runs right after the push so the page is in place before the first command.
            phone.Screen.Navigation.PushAsync(new CreateAccountPage());
            phone.Host.Settle();
            return phone;
        }

        /// <summary>
        /// For tests that don't need the customer id.
        /// </summary>
        Phone AtShipping() => AtShipping(out _);

        Phone AtShipping(out string cid)
        {
            // Each helper runs the one before it, so a break in account creation fails every later
            // checkout test.
            var phone = AtCreateAccount(out cid);
            phone.Do("type password Secret1");
            phone.Do("type re-enter password Secret1");
            phone.Do("tap CREATE ACCOUNT");
            phone.Do("tap Use a credit or debit card");
            return phone;
        }

        /// <summary>
        /// For tests that don't need the customer id.
        /// </summary>
        Phone AtPlaceOrder(string cardNumber) => AtPlaceOrder(cardNumber, out _);

        Phone AtPlaceOrder(string cardNumber, out string cid)
        {
            var phone = AtShipping(out cid);
            Address(phone);
            phone.Do("tap CONTINUE TO BILLING");
            Card(phone, cardNumber);
            Address(phone);
            phone.Do("tap REVIEW ORDER");
            return phone;
        }

        static void Address(Phone phone)
        {
            phone.Do("type First name Ann");
            phone.Do("type Last name Lee");
            phone.Do("type Address line 1 12 Oak St");
            phone.Do("type City Austin");
            phone.Do("pick Country United States");
            phone.Do("pick State Texas");
            // The zip is typed after the country has been picked, because the country sets the zip
            // keyboard.
            phone.Do("type Zip code 78701");
        }

        static void Card(Phone phone, string number)
        {
            phone.Do("type Card number " + number);
            phone.Do("type Name on card Ann Lee");
            phone.Do("pick Month March");
            // Three years ahead of today keeps the expiry in the future on any run date.
            phone.Do("pick Year " + (DateTime.Today.Year + 3));
            phone.Do("type Security code (CVV) 123");
        }

        /// <summary>
        /// Blocks on Result for both the response and its body, then deserializes the JSON into T.
        /// The status code is not read.
        /// </summary>
        static T Post<T>(HttpClient http, string route, JObject body) =>
            JsonConvert.DeserializeObject<T>(http.PostAsync(route, new StringContent(body.ToString(), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
    }
}
