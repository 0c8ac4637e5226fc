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

            phone.Do("tap AM");
            Assert.Contains("(dialog open)", phone.Show());
            phone.Do("pick dateEntry 07:30");
            Assert.Contains("07:30 AM", phone.Show());
            Assert.Contains("Tap here to edit", phone.Show());
            Assert.True(LocalNotifications.Scheduled.ContainsKey("AM"));

            phone.Do("menu");
            phone.Do("tap Morning");
            var reopened = phone.Show();
            Assert.Contains("07:30 AM", reopened);
            Assert.Contains("Switch: on", reopened);

            phone.Do("tap AM");
            Assert.False(LocalNotifications.Scheduled.ContainsKey("AM"));
            phone.Do("menu");
            phone.Do("tap Morning");
            Assert.DoesNotContain("07:30 AM", phone.Show());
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

        // Logout keeps the id as OldCustomerID: only another customer's login clears the reminders.
        [Theory]
        [InlineData("100871", false)]
        [InlineData("100234", true)]
        public void LoginClearsTheRemindersOfAnotherCustomerOnly(string oldCustomerId, bool kept)
        {
            using var phone = new Phone(backend, s =>
            {
                s.AddOrUpdateValue("OldCustomerID", oldCustomerId);
                s.AddOrUpdateValue("SelectedPMTime", "12/18/2026 21:00:00");
            });
            new LocalNotifications().ScheduleNotification("PM", "12/18/2026 21:00:00");
            phone.Do("tap SIGN IN");
            phone.Do("type Enter your email address jane@example.com");
            phone.Do("type PassEntry Vitamins#1");
            Assert.Contains("TermsConditionsPage", phone.Do("tap SIGN IN"));
            Assert.Equal(kept, LocalNotifications.Scheduled.ContainsKey("PM"));
            Assert.Equal(kept, phone.Settings.GetValueOrDefault("SelectedPMTime", "") != "");
        }

        // Nothing in the app opens CheckInPage (LandingPage's BtnCheckIn branch is not wired): it is pushed as that branch does.
        [Fact]
        public void QuestionnaireChecksRequiredAnswersSubmitsAndIsRefusedTheSameDay()
        {
            using var phone = SignedIn("100234");
            phone.Screen.Navigation.PushAsync(new CheckInPage());
            phone.Host.Settle();
            Assert.Contains("Label: Sleep", phone.Show());
            var survey = phone.Do("tap Sleep");
            Assert.Contains("QuestionnairePage", survey);
            Assert.Contains("Instructions: Answer for last night.", phone.Show());
            Assert.Contains("Label #TitleLbl: Sleep check-in", phone.Show());
            phone.Do("tap Close");

            Assert.Contains("Please answer all the questions with *", phone.Do("tap Image (tap)"));
            phone.Do("answer OK");
            phone.Do("type Entry @1 9");
            phone.Do("type Entry @2 7");
            Assert.Contains("Entry: 5 ()", phone.Show());
            phone.Do("tap [] @1");
            Assert.Contains(strings.ThankYouSubmitSurvey, phone.Do("tap Image (tap)"));
            phone.Do("answer OK");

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
            var sleep = phone.Do("tap CheckIns");
            Assert.Contains("CheckInPageV2", sleep);
            sleep = phone.Show();
            Assert.Contains("How well did you sleep?", sleep);
            Assert.Contains("Label: >11", sleep);

            Assert.Contains("Please answer all the questions with *", phone.Do("tap Log Progress"));
            phone.Do("answer OK");
            phone.Do("tap Frame @5");
            phone.Do("tap Frame @13");
            phone.Do("tap SvgCachedImage @3");
            Assert.Contains(strings.ThankYouSubmitSurvey, phone.Do("tap Log Progress"));
            phone.Do("answer OK");
            Assert.Contains("You have already checked in for this survey today.", phone.Do("tap Log Progress"));
            phone.Do("answer OK");

            phone.Do("tap Frame @2");
            Assert.Contains("Rate your energy this morning", phone.Show());
        }
    }
}
