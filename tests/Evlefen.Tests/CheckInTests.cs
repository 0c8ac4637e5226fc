/*
 * Starts returning customers through Phone.Returning or Phone.OnAccountTab on the shared backend,
 * skipping Kyc, and drives each screen with text commands. Reminders are checked through settings
 * and the scheduling text Do returns: they must survive a menu round trip and be cancelled only by
 * another customer's login. Both survey tests submit once and then submit again to hit the
 * one-check-in-per-day refusal, so both submits must happen on the same day.
 */
using Evlefen.Views.CheckInPages;
using Xunit;

namespace Evlefen.Tests
{
    /// <summary>
    /// Reminders and check-ins: the pack reminders (NotificationPage), their clearing at a login of another
    /// customer, the survey questionnaire (CheckInPage → QuestionnairePage) and the daily check-in (CheckInPageV2).
    /// </summary>
    public class CheckInTests : IClassFixture<BackendFixture>
    {
        readonly BackendFixture backend;

        public CheckInTests(BackendFixture backend) => this.backend = backend;

        /// <summary>
        /// The id picks a seeded backend customer. 100234 gets the pack alerts, while 100871 gets
        /// the no-packs text.
        /// </summary>
        Phone SignedIn(string customerId) => Phone.Returning(backend, customerId);

        [Fact]
        public void PackReminderIsSetKeptAcrossVisitsAndRemoved()
        {
            using var phone = SignedIn("100234");
            phone.Do("menu");
            phone.Do("tap Reminders");
            phone.Do("tap Morning");
            string page = phone.Show();
            Assert.Contains("Label: Morning alert", page);
            Assert.Contains("Label: Evening alert", page);
            Assert.DoesNotContain("Noon alert", page);

            // The AM switch opens a time dialog. Picking 08:15 schedules a daily reminder, and the
            // label then shows the time and an edit hint.
            phone.Do("tap AM");
            Assert.Contains("(dialog open)", phone.Show());
            Assert.Contains("reminder AM every day at 08:15 AM", phone.Do("pick dateEntry 08:15"));
            Assert.Contains("08:15 AM", phone.Show());
            Assert.Contains("Tap here to edit", phone.Show());

            // After leaving and reopening through the menu, the time and the switch are still on,
            // so they are kept outside the page.
            phone.Do("menu");
            phone.Do("tap Morning");
            var reopened = phone.Show();
            Assert.Contains("08:15 AM", reopened);
            Assert.Contains("Switch: on", reopened);

            // A second AM tap cancels the reminder, and the next visit no longer shows the time.
            Assert.Contains("reminder AM cancelled", phone.Do("tap AM"));
            phone.Do("menu");
            phone.Do("tap Morning");
            Assert.DoesNotContain("08:15 AM", phone.Show());
        }

        // A customer without a pack gets the no-packs text instead of the alerts.
        [Fact]
        public void CustomerWithoutAPackSeesTheNoPacksText()
        {
            using var phone = SignedIn("100871");
            phone.Do("menu");
            phone.Do("tap Reminders");
            phone.Do("tap Morning");
            var page = phone.Show();
            Assert.Contains("Label: " + strings.NoPacksAvailable, page);
            Assert.DoesNotContain("Morning alert", page);
        }

        // Logout keeps the id as OldCustomerID: only another customer's login cancels the reminders.
        [Theory]
        [InlineData("omar@example.com", "Pack-2024", true)]
        [InlineData("jane@example.com", "Vitamins#1", false)]
        public void LoginCancelsTheRemindersOfAnotherCustomerOnly(string email, string password, bool cancelled)
        {
            // Sets the AM reminder as the seeded customer, logs out, then signs in with the
            // parameters. Another customer cancels the reminder and clears SelectedAMTime, while
            // the same customer keeps both.
            using var phone = Phone.OnAccountTab(backend, "jane@example.com", "Vitamins#1");
            phone.Do("tap Reminders");
            phone.Do("tap AM");
            Assert.Contains("reminder AM every day at 08:15 AM", phone.Do("pick dateEntry 08:15"));
            phone.Do("back");
            phone.Do("tap Logout");
            phone.Do("answer Yes");
            phone.Do("tap SIGN IN");
            phone.Do("type Enter your email address " + email);
            phone.Do("type PassEntry " + password);
            Assert.Equal(cancelled, phone.Do("tap SIGN IN").Contains("reminder AM cancelled"));
            Assert.Equal(cancelled, phone.Settings.GetValueOrDefault("SelectedAMTime", "") == "");
        }

        // Nothing in the app opens CheckInPage (LandingPage's BtnCheckIn branch is not wired): it is pushed as that branch does.
        [Fact]
        public void QuestionnaireChecksRequiredAnswersSubmitsAndIsRefusedTheSameDay()
        {
            using var phone = SignedIn("100234");
            phone.Screen.Navigation.PushAsync(new CheckInPage());
            // Settle is called before reading the screen, since the survey list fills in after the
            // push.
            phone.Host.Settle();
            Assert.Contains("Label: Sleep", phone.Show());
            var survey = phone.Do("tap Sleep");
            Assert.Contains("QuestionnairePage", survey);
            Assert.Contains("Instructions: Answer for last night.", phone.Show());
            Assert.Contains("Label #TitleLbl: Sleep check-in", phone.Show());
            phone.Do("tap Close");

            // Submitting with the starred answers empty is refused. The two entries filled below
            // are required, one entry already shows 5, and one checkbox is ticked before the
            // submit goes through.
            Assert.Contains("Please answer all the questions with *", phone.Do("tap Image (tap)"));
            phone.Do("answer OK");
            phone.Do("type Entry @1 9");
            phone.Do("type Entry @2 7");
            Assert.Contains("Entry: 5 ()", phone.Show());
            phone.Do("tap [] @1");
            Assert.Contains(strings.ThankYouSubmitSurvey, phone.Do("tap Image (tap)"));
            phone.Do("answer OK");

            // Running the same survey again the same day is refused by the backend. Back then asks
            // to quit, and Yes returns to CheckInPage.
            phone.Screen.Navigation.PushAsync(new CheckInPage());
            phone.Host.Settle();
            phone.Do("tap Sleep");
            phone.Do("tap Close");
            phone.Do("type Entry @1 3");
            phone.Do("type Entry @2 6");
            phone.Do("tap [] @2");
            Assert.Contains("You have already checked in for this survey today.", phone.Do("tap Image (tap)"));
            phone.Do("answer OK");
            Assert.Contains("Are you sure you want to quit this questionnaire?", phone.Do("back"));
            Assert.Contains("CheckInPage", phone.Do("answer Yes"));
        }

        [Fact]
        public void DailyCheckInLogsSleepThenSwitchesToEnergy()
        {
            using var phone = SignedIn("100871");
            // CheckIns opens CheckInPageV2 on the sleep survey.
            var sleep = phone.Do("tap CheckIns");
            Assert.Contains("CheckInPageV2", sleep);
            sleep = phone.Show();
            Assert.Contains("How well did you sleep?", sleep);
            Assert.Contains("Label: >11", sleep);

            Assert.Contains("Please answer all the questions with *", phone.Do("tap Log Progress"));
            phone.Do("answer OK");
            // "@n" picks the nth matching view. These two frames and the image fill the starred
            // answers.
            phone.Do("tap Frame @5");
            phone.Do("tap Frame @13");
            phone.Do("tap SvgCachedImage @3");
            Assert.Contains(strings.ThankYouSubmitSurvey, phone.Do("tap Log Progress"));
            phone.Do("answer OK");
            Assert.Contains("You have already checked in for this survey today.", phone.Do("tap Log Progress"));
            phone.Do("answer OK");

            // The second frame switches the page to the energy survey.
            phone.Do("tap Frame @2");
            Assert.Contains("Rate your energy this morning", phone.Show());
        }
    }
}
