/*
 * Drives the app's sign-up screens on a Phone backed by the shared BackendFixture, using text
 * commands (tap, type, pick, back, answer) and asserting on the text that Do and Show return. Kyc,
 * AssessmentOfAnOlderMan and NotTakingMedications chain the common steps, and each one ends on the
 * screen the next expects, so they must run in that order. The constructor resets two Config
 * statics before each test, because xUnit builds a fresh instance for every test. The last test
 * calls ServiceModule directly to pin down the backend replies the screens depend on.
 */
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.BusinessObjects.Model.Recommendations;
using Evlefen.BusinessObjects.Model.Shop;
using Evlefen.ViewModels.Assessment;
using Evlefen.Views.Medications;
using Evlefen.Views.Welcome;
using Xamarin.Forms;
using Xunit;

namespace Evlefen.Tests
{
    /// <summary>
    /// The sign-up flow of a new customer: Welcome, Kyc, the assessment, the medications, the
    /// recommendations and the shop, against the stand-in backend.
    /// </summary>
    public class AssessmentTests : IClassFixture<BackendFixture>
    {
        /// <summary>
        /// The fixture is shared by every test in this class, so signups and cart changes made by
        /// one test stay on the backend for the next. Most tests therefore sign up under an email
        /// of their own.
        /// </summary>
        readonly BackendFixture backend;

        /// <summary>
        /// This runs before each test. Without the reset, a test could open mid-assessment or with
        /// back navigation left on by the previous test's flow.
        /// </summary>
        public AssessmentTests(BackendFixture backend)
        {
            this.backend = backend;
            // Statics the flow sets ("Continue Previous Assessment", the medications step).
            Config.StartingQuestionId = 0;
            Config.CanNavigateBack = false;
        }

        // Welcome → GET STARTED → StartAssessPage → Kyc: name, sex, birth date and email.
        static string Kyc(Phone phone, string name, string sex, string birthDate, string email)
        {
            phone.Do("tap GET STARTED");
            phone.Do("tap TAKE ASSESSMENT NOW");
            // The word after "type" picks the entry (First, the email placeholder, SearchEntry,
            // PassEntry), and the rest is the text entered.
            phone.Do("type First " + name);
            phone.Do("tap NEXT");
            phone.Do("tap " + sex);
            // Every caller passes the birth date as yyyy-MM-dd.
            phone.Do("pick DatePicker " + birthDate);
            phone.Do("tap NEXT");
            phone.Do("type you@example.com " + email);
            // Returns the text produced after the email step, so callers can assert on where Kyc
            // led: the assessment, a See Recommendations offer, or a Continue Previous Assessment
            // offer.
            return phone.Do("tap NEXT");
        }

        // A man of 55 or older, stress relief, no concerns, vegetarian: on to the medications.
        static string AssessmentOfAnOlderMan(Phone phone)
        {
            phone.Do("tap Stress relief");
            phone.Do("tap NEXT");
            // Single-choice answers move on when tapped, with no NEXT. Only the goals question
            // above needs NEXT.
            phone.Do("tap 55 or older");
            phone.Do("tap None of these");
            return phone.Do("tap Vegetarian");
        }

        static string NotTakingMedications(Phone phone)
        {
            // The "no medications" answer must come before GET RECOMMENDATIONS, which the tests
            // expect to land on RecommendationPage.
            phone.Do("tap not currently taking");
            return phone.Do("tap GET RECOMMENDATIONS");
        }

        [Fact]
        public void WelcomeShowsTheBannerAboutAndStartLeadToKycAndCloseGoesBack()
        {
            using var phone = new Phone(backend);
            string screen = "";
            // Polls up to 50 times with a 100 ms sleep in the increment, so about five seconds,
            // because the banner text can arrive after the page first shows. The first Show runs
            // at once, and the loop stops as soon as WELCOME20 is on screen.
            for (int i = 0; i < 50 && !screen.Contains("WELCOME20"); i++, Thread.Sleep(100))
                screen = phone.Show();
            Assert.Contains("Label (tap): Welcome! Take 20% off your first month with WELCOME20.", screen);
            // START ASSESSMENT from the banner reaches KycPage directly, without StartAssessPage.
            // The back step then returns to Welcome for the second route.
            phone.Do("tap Welcome!");
            Assert.Contains("KycPage", phone.Do("tap START ASSESSMENT"));
            phone.Do("back");

            // About needs two NEXT steps before its TAKE THE ASSESSMENT button appears.
            phone.Do("tap About Evlefen");
            phone.Do("tap NEXT");
            phone.Do("tap NEXT");
            Assert.Contains("StartAssessPage", phone.Do("tap TAKE THE ASSESSMENT"));
            // The SvgCachedImage tap on StartAssessPage returns to Welcome. GET STARTED then
            // checks that the normal route still reaches Kyc.
            Assert.Contains("WelcomePage", phone.Do("tap SvgCachedImage"));
            phone.Do("tap GET STARTED");
            Assert.Contains("KycPage", phone.Do("tap TAKE ASSESSMENT NOW"));
        }

        [Fact]
        public void KycChecksEachStepAndANewEmailSignsUp()
        {
            using var phone = new Phone(backend);
            phone.Do("tap GET STARTED");
            phone.Do("tap TAKE ASSESSMENT NOW");
            // The name is whitespace only, so NEXT must not advance and the question stays on
            // screen.
            phone.Do("type First    ");
            // Do's result and Show are joined so the assert passes whether the text came out of
            // the step or is on screen afterwards.
            Assert.Contains("What's your first name?", phone.Do("tap NEXT") + phone.Show());
            phone.Do("tap Why we ask?");
            Assert.Contains("never share", phone.Show());
            phone.Do("tap GOT IT");
            phone.Do("type First Ann");
            phone.Do("tap NEXT");
            // No date is picked here, so the birth date stays at the picker's own value.
            phone.Do("tap Female");
            phone.Do("tap NEXT");
            // An email without "@" is refused with a message and the page stays on the email step.
            phone.Do("type you@example.com ann.example.com");
            phone.Do("tap NEXT");
            Assert.Contains("Please enter a valid email", phone.Show());

            phone.Do("type you@example.com ann@example.com");
            Assert.Contains("AssessmentPage", phone.Do("tap NEXT"));
            Assert.Contains("What are your health goals?", phone.Show());
            // A successful signup stores CustomerID and the SignupData JSON in settings. The JSON
            // carries the typed name under first_name.
            Assert.NotEqual("", phone.Settings.GetValueOrDefault("CustomerID", ""));
            Assert.Contains("\"first_name\":\"Ann\"", phone.Settings.GetValueOrDefault("SignupData", ""));
            Assert.Contains("KycPage", phone.Do("back")); // back on the first question leaves the assessment
        }

        [Fact]
        public void KycOffersTheReturningCustomerHerRecommendationsOrTheRestOfHerAssessment()
        {
            // Each block is a fresh Phone on the same backend. The second block leaves an
            // unfinished assessment there, and the third block sees it.
            using (var phone = new Phone(backend))
            {
                // The seeded customer behind this email has a finished assessment, so Kyc offers
                // See Recommendations. Taking it adopts her backend id 100234 instead of a new
                // one.
                Assert.Contains("[See Recommendations]", Kyc(phone, "Jane", "Female", "1985-03-02", "jane@example.com") + phone.Show());
                Assert.Contains("RecommendationPage", phone.Do("tap See Recommendations"));
                Assert.Equal("100234", phone.Settings.GetValueOrDefault("CustomerID", ""));
            }
            using (var phone = new Phone(backend))
            {
                // Answers only the goals question before the phone is dropped.
                Kyc(phone, "Dan", "Male", "1960-05-01", "dan@example.com");
                phone.Do("tap Stress relief");
                phone.Do("tap NEXT");
            }
            using (var phone = new Phone(backend))
            {
                // With the same details, Kyc now offers to continue, and the assessment resumes at
                // the age question, the one after goals.
                Assert.Contains("Continue Previous Assessment", Kyc(phone, "Dan", "Male", "1960-05-01", "dan@example.com") + phone.Show());
                phone.Do("tap Continue Previous Assessment");
                Assert.Contains("How old are you?", phone.Show());
            }
            using (var phone = new Phone(backend))
            {
                // Taken as a woman, now a man: the website takes over.
                Kyc(phone, "Jane", "Male", "1985-03-02", "jane@example.com");
                // The browser button hands off to the website and leaves the app on Welcome.
                Assert.Contains("opened https://www.vitaminadvisor.example/advisor/home.cfm", phone.Do("tap OPEN EVLEFEN IN BROWSER"));
                Assert.Contains("WelcomePage", phone.Show());
            }
        }

        [Fact]
        public void AssessmentFiltersByAgeAndSexLimitsConcernsAndGoesBackWithTheAnswersChecked()
        {
            using var phone = new Phone(backend);
            Kyc(phone, "Ben", "Male", "1960-05-01", "ben@example.com");
            // For a man born in 1960, the goals list keeps Healthy aging and hides the women's
            // goals.
            var goals = phone.Show();
            Assert.Contains("Healthy aging", goals);
            Assert.DoesNotContain("Women's health", goals);
            Assert.DoesNotContain("Hormone balance", goals);
            phone.Do("tap Healthy aging");
            phone.Do("tap NEXT");
            phone.Do("tap 55 or older");

            // Four concerns are tapped, but only three answers stay checked after back, so the
            // question caps the picks.
            foreach (var concern in new[] { "Joints", "Heart", "Digestion", "Focus and memory" })
                phone.Do("tap " + concern);
            Assert.Contains("How would you describe your diet?", phone.Do("tap NEXT") + phone.Show());

            // Back from the diet question restores question 1078 with its earlier answers checked
            // and NEXT enabled. These are read straight from the view model.
            phone.Do("back");
            var model = (AssessmentViewModel)phone.Screen.BindingContext;
            Assert.Equal(1078, model.QuestionId);
            Assert.Equal(new[] { "1078J", "1078R", "1078D" }, model.AnswersOptions.Where(o => o.AnswerChecked).Select(o => o.AnswerId));
            Assert.True(model.EnableNextButton);
            // NEXT keeps those answers, and the diet answer then leads to the medications page.
            phone.Do("tap NEXT");
            Assert.Contains("MedicationsAssessmentPage", phone.Do("tap I eat everything"));
        }

        // A signup that fails keeps her on Kyc with the reason, not on recommendations without her id.
        [Fact]
        public void SeeRecommendationsStaysOnKycWhenTheSignupFails()
        {
            using var phone = new Phone(backend);
            Kyc(phone, "Jane", "Female", "1985-03-02", "jane@example.com");
            // After Kyc, ApiBaseUrl is pointed at port 1 on loopback, so the signup request cannot
            // connect and See Recommendations takes the error path.
            phone.Settings.AddOrUpdateValue("ApiBaseUrl", "http://127.0.0.1:1/");
            // The alert has an empty title followed by the ProblemInSync resource text.
            Assert.Contains("alert: : " + strings.ProblemInSync, phone.Do("tap See Recommendations"));
            phone.Do("answer OK");
            // After OK the screen is still the KycPage instance, not RecommendationPage.
            Assert.IsType<KycPage>(phone.Screen);
        }

        // Back on the age question, another pick replaces the earlier one.
        [Fact]
        public void ASingleChoiceChangedOnTheWayBackKeepsOnlyTheNewAnswer()
        {
            using var phone = new Phone(backend);
            Kyc(phone, "Hal", "Male", "1960-05-01", "hal.b@example.com");
            phone.Do("tap Stress relief");
            phone.Do("tap NEXT");
            phone.Do("tap 55 or older");
            // Back from the concerns question to the age question, where 18 to 54 replaces the
            // earlier pick.
            phone.Do("back");
            phone.Do("tap 18 to 54");
            // Coming back a second time shows what the age question kept: only 1081A is checked.
            phone.Do("back");
            var model = (AssessmentViewModel)phone.Screen.BindingContext;
            Assert.Equal(new[] { "1081A" }, model.AnswersOptions.Where(o => o.AnswerChecked).Select(o => o.AnswerId));
        }

        // The forbidden and the pregnant answers are not sent: one wipes the signup, the other sends her to the website.
        [Fact]
        public void ForbiddenAndPregnantAnswersEndTheAssessmentInTheApp()
        {
            using (var phone = new Phone(backend))
            {
                Kyc(phone, "Kid", "Female", "1990-01-01", "kid@example.com");
                phone.Do("tap More energy");
                phone.Do("tap NEXT");
                // Under 18 ends at Welcome and clears both CustomerID and SignupData from
                // settings.
                Assert.Contains("WelcomePage", phone.Do("tap Under 18"));
                Assert.Equal("", phone.Settings.GetValueOrDefault("CustomerID", ""));
                Assert.Equal("", phone.Settings.GetValueOrDefault("SignupData", ""));
            }
            using (var phone = new Phone(backend))
            {
                Kyc(phone, "Cleo", "Female", "1990-01-01", "cleo@example.com");
                // A woman born in 1990 sees Women's health but not Healthy aging.
                var goals = phone.Show();
                Assert.DoesNotContain("Healthy aging", goals);
                Assert.Contains("Women's health", goals);
                phone.Do("tap Women's health");
                phone.Do("tap NEXT");
                phone.Do("tap 18 to 54");
                phone.Do("tap Heart");
                phone.Do("tap NEXT");
                // Nursing brings up the pregnant-or-nursing notice instead of the next question.
                Assert.Contains("Pregnant or nursing", phone.Do("tap Nursing") + phone.Show());
                // The browser hand-off here carries the customer's cid as a query parameter.
                Assert.Contains("opened https://www.vitaminadvisor.example/advisor/home.cfm?cid=1", phone.Do("tap OPEN EVLEFEN IN BROWSER"));
                Assert.Contains("WelcomePage", phone.Show());
            }
        }

        [Fact]
        public void MedicationsAreSearchedChosenAndRemovedAndRuleOutProtocols()
        {
            using var phone = new Phone(backend);
            Kyc(phone, "Eli", "Male", "1960-05-01", "eli@example.com");
            Assert.Contains("MedicationsAssessmentPage", AssessmentOfAnOlderMan(phone));
            // The search text filters the list: "ser" shows Sertraline but not Atorvastatin.
            phone.Do("type SearchEntry ser");
            Assert.DoesNotContain("Atorvastatin", phone.Show());
            phone.Do("tap Sertraline");
            phone.Do("type SearchEntry ator");
            phone.Do("tap Atorvastatin");
            // A chosen medication shows as a label followed by an X button. Carriage returns are
            // stripped so the newline match holds on either line ending.
            Assert.Contains("Label: Sertraline\nLabel: X", phone.Show().Replace("\r", ""));
            // X removes Sertraline. It is chosen again so that it counts toward the
            // recommendations.
            phone.Do("tap X");
            Assert.DoesNotContain("Label: Sertraline\nLabel: X", phone.Show().Replace("\r", ""));
            phone.Do("type SearchEntry ser");
            phone.Do("tap Sertraline");

            // With Sertraline among the medications, the results show Healthy Aging but no Stress
            // label, even though Stress relief was the goal picked.
            Assert.Contains("RecommendationPage", phone.Do("tap GET RECOMMENDATIONS"));
            var screen = phone.Show();
            Assert.Contains("Healthy Aging", screen);
            Assert.DoesNotContain("Label: Stress", screen);
        }

        [Fact]
        public void UpdatedMedicationsReturnWithTheProgressHidden()
        {
            using var phone = new Phone(backend);
            Kyc(phone, "Ivo", "Male", "1960-05-01", "ivo@example.com");
            // Opens the medications page on top of the assessment, with true as the second
            // argument. The button tapped below is UPDATE MEDICATIONS rather than GET
            // RECOMMENDATIONS.
            phone.Screen.Navigation.PushAsync(new MedicationsAssessmentPage("4800", true));
            phone.Do("tap not currently taking");
            phone.Do("tap UPDATE MEDICATIONS");
            // Busy being false means the progress indicator was turned off once the update
            // returned.
            Assert.False(phone.Host.Busy);
        }

        [Fact]
        public void MedicationsThatCannotBeLoadedSayWhy()
        {
            using var phone = new Phone(backend);
            // The backend is made unreachable before the push, so the page's load fails on arrival
            // and shows the alert without any tap.
            phone.Settings.AddOrUpdateValue("ApiBaseUrl", "http://127.0.0.1:1/");
            phone.Screen.Navigation.PushAsync(new MedicationsAssessmentPage("4800", false));
            Assert.Contains("alert: : " + strings.ProblemInSync, phone.Show());
        }

        [Fact]
        public void AShopThatCannotLoadSaysWhyAndItsTabsStillWork()
        {
            using var phone = new Phone(backend);
            phone.Settings.AddOrUpdateValue("ApiBaseUrl", "http://127.0.0.1:1/");
            phone.Screen.Navigation.PushAsync(new Views.Shop.ShopPage(""));
            Assert.Contains("alert: : " + strings.ProblemInSync, phone.Show());
            phone.Do("answer OK");
            // After the alert is dismissed, the Also Recommended tab must still switch without an
            // error, even with no products loaded.
            Assert.DoesNotContain("error:", phone.Do("tap Also Recommended"));
        }

        [Fact]
        public void RecommendationsAreAddedAndRemovedWithTheirTotalsThenCheckout()
        {
            using var phone = new Phone(backend);
            Kyc(phone, "Finn", "Male", "1960-05-01", "finn@example.com");
            AssessmentOfAnOlderMan(phone);
            NotTakingMedications(phone);
            var screen = phone.Show();
            // Totals for the default recommendations: the discount is 20% of the subtotal, 61.00 ×
            // 0.20 = 12.20, and the total is 61.00 − 12.20 = 48.80.
            Assert.Contains("Recommendations for Finn", screen);
            Assert.Contains("Subtotal $61.00", screen);
            Assert.Contains("Discount -$12.20", screen);
            Assert.Contains("Total $48.80", screen);

            // REMOVE takes the subtotal from 61.00 to 46.00, a drop of 15.00. The two ADD taps
            // then add 21.00, reaching 67.00.
            phone.Do("tap REMOVE");
            Assert.Contains("Subtotal $46.00", phone.Show());
            phone.Do("tap ADD");
            phone.Do("tap ADD");
            Assert.Contains("Subtotal $67.00", phone.Show());
            Assert.Contains("ProtocolDetailsPage", phone.Do("tap See 1 supplement"));
            // REMOVE on the detail page drops Vitamin D3 with an alert, and the subtotal falls
            // from 67.00 to 61.00, so that protocol was worth 6.00.
            Assert.Contains("alert: : Vitamin D3 has been removed from your cart.", phone.Do("tap REMOVE"));
            phone.Do("answer OK");
            Assert.Contains("Subtotal $61.00", phone.Show());

            // The returned text records the dialer and mail hand-offs from the contact buttons.
            Assert.Contains("dial +15550100000", phone.Do("tap CALL US"));
            Assert.Contains("compose mail to info@supplements.example", phone.Do("tap EMAIL US"));
            // CHECKOUT for this newly signed-up customer goes to CreateAccountPage.
            Assert.Contains("CreateAccountPage", phone.Do("tap CHECKOUT"));
        }

        [Fact]
        public void ACustomerWithAStandingOrderUpdatesHerNextOrder()
        {
            using var phone = new Phone(backend);
            Kyc(phone, "Jane", "Female", "1985-03-02", "jane@example.com");
            // This seeded customer has a standing order, so the recommendations offer UPDATE MY
            // NEXT ORDER. After the alert's OK the app shows MyProgramPage with the updated pack.
            phone.Do("tap See Recommendations");
            Assert.Contains("alert: : Your next order has been updated: 4 protocols", phone.Do("tap UPDATE MY NEXT ORDER"));
            Assert.Contains("MyProgramPage", phone.Do("answer OK"));
            var pack = phone.Show();
            Assert.Contains("Joint Support", pack);
            Assert.Contains("Energy", pack);
        }

        [Fact]
        public void ShopFiltersBestSellersAndAddsAndRemovesSupplements()
        {
            using var phone = new Phone(backend);
            Kyc(phone, "Gus", "Male", "1960-05-01", "gus@example.com");
            AssessmentOfAnOlderMan(phone);
            NotTakingMedications(phone);
            Assert.Contains("ShopPage", phone.Do("tap SHOP SUPPLEMENTS"));
            // The first tab lists Calcium. Also Recommended narrows the list to best sellers,
            // which include Vitamin D3 but not Calcium.
            Assert.Contains("Calcium", phone.Show());
            phone.Do("tap Also Recommended");
            var bestSellers = phone.Show();
            Assert.Contains("Vitamin D3", bestSellers);
            Assert.DoesNotContain("Calcium", bestSellers);

            // Two + taps and one − tap leave Vitamin D3 at 1 in the view model. One more − takes
            // it to 0, and the − after that is refused with a not-in-cart alert.
            phone.Do("tap +");
            phone.Do("tap +");
            phone.Do("tap -");
            Assert.Equal("1", ((ViewModels.Shop.ShopViewModel)phone.Screen.BindingContext).AllProducts.First(p => p.ProductName == "Vitamin D3").AddedQuantityCount);
            phone.Do("tap -");
            Assert.Contains("alert: : Vitamin D3 is not in your cart.", phone.Do("tap -"));
            phone.Do("answer OK");

            // INFO opens a page whose text carries ndckey=21001, the NdcCode used in the last
            // test. SvgCachedImage closes it back to ShopPage.
            Assert.Contains("ndckey=21001", phone.Do("tap INFO") + phone.Show());
            Assert.Contains("ShopPage", phone.Do("tap SvgCachedImage"));
        }

        // The backend's rules the screens rest on, as the ServiceModule sees them.
        [Fact]
        public async Task BackendAnswersWrongRequestsAsTheCallersExpect()
        {
            // ServiceModule calls go to the ApiBaseUrl setting, so the fixture URL is set again in
            // case an earlier test left it at the unreachable port.
            var service = new ServiceModule();
            var settings = DependencyService.Get<ISettingsService>();
            settings.AddOrUpdateValue("ApiBaseUrl", backend.Url);

            // An email without "@" fails and a valid one succeeds. The same address in other
            // letter case returns the same cid, so signup matches emails without regard to case.
            var signup = await service.SignupUserAsync(new SignupRequestModel { FirstName = "Hal", Email = "hal-at-example.com" });
            Assert.False(signup.Success);
            signup = await service.SignupUserAsync(new SignupRequestModel { FirstName = "Hal", Email = "hal@example.com", Gender = "M" });
            Assert.True(signup.Success);
            string cid = signup.Data.Cid;
            Assert.Equal(cid, (await service.SignupUserAsync(new SignupRequestModel { FirstName = "Hal", Email = "HAL@example.com" })).Data.Cid);
            var check = await service.AdvisorCheckAsync("hal@example.com", "M");
            // A fresh signup has no finished assessment, so both Success and TakenAdvisor must be
            // false.
            Assert.False(check.Success || check.AdvisorCheckData.TakenAdvisor);

            // An answer id belonging to another question (1077A sent for 1081) is refused, and so
            // is a valid answer sent for an unknown cid.
            var wrongAnswer = await service.SubmitAssessmentAnswers(new AnswerRequestModel { Cid = cid, Gender = "M", QuestionId = "1081", Answers = new() { new Answer { QuestionAnswerId = "1077A", ActualAnswer = "A" } } });
            Assert.False(wrongAnswer.Success);
            var noCustomer = await service.SubmitAssessmentAnswers(new AnswerRequestModel { Cid = "1", Gender = "M", QuestionId = "1081", Answers = new() { new Answer { QuestionAnswerId = "1081A", ActualAnswer = "A" } } });
            Assert.False(noCustomer.Success);

            // CustomerID is stored before the cart and order calls.
            // CheckIfCustomerHasStandingOrder takes no arguments.
            settings.AddOrUpdateValue("CustomerID", cid);
            var protocol = await service.AddRemoveProductsFromCart(new AddRemoveFromCartRequestModel { Cid = cid, ProtocolId = "999" }, "0");
            // An unknown protocol comes back with HTTP 200 but Success false and a message, so
            // callers must read the body, not only the status code.
            Assert.Equal(HttpStatusCode.OK, protocol.StatusCode);
            Assert.False(protocol.Success);
            Assert.Equal("This protocol is not available.", protocol.Data.Message);
            // Then come an unknown customer on the supplement call, and no standing order for the
            // new cid on the two order calls.
            var supplement = await service.AddRemoveSupplementToCart(new AddRemoveSupplementToCartRequestModel { Cid = "1", NdcCode = "21001", Quantity = "1" }, "Add");
            Assert.Equal("Customer not found", supplement.Data.Message);
            var order = await service.ChangeNextOrder(new ChangeNextOrderRequestModel { Cid = cid });
            Assert.False(order.Success);
            var standing = await service.CheckIfCustomerHasStandingOrder();
            Assert.Equal("User has no standing order", standing.Data.Message);
        }
    }
}
