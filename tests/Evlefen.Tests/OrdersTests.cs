/*
 * Drives the order and subscription jobs of returning customers. Every test creates and disposes
 * its own BackendFixture, because the jobs change the standing order. Tests reach the Account tab
 * through JaneOnAccount, or start from a stored id through Phone.Returning, then send text
 * commands and compare the screen text. Some tests also call the IServiceModule resolved from
 * IocHelper directly, blocking on Task.Run, either to change the order before the app loads it or
 * to read the result afterwards. Customers 100234, 100640 and 100871 have a standing order, a next
 * order date already past, and no standing order.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Autoship;
using Evlefen.BusinessObjects.Model.Cancellation;
using Evlefen.DependencyInjection;
using Xunit;

namespace Evlefen.Tests
{
    /// <summary>
    /// Orders and subscription: the ship date, cancel and restart, tracking, the order history, delay and
    /// cancel of the subscription. Each job changes the order, so each test has its own backend.
    /// </summary>
    public class OrdersTests
    {
        /// <summary>Jane signs in and opens the Account tab (answering the load alerts, if any).</summary>
        static Phone JaneOnAccount(BackendFixture backend) => Phone.OnAccountTab(backend, "jane@example.com", "Vitamins#1");

        /// <summary>Cancels the subscription from the Account tab with one reason; returns what the app showed.</summary>
        static string CancelSubscription(Phone phone)
        {
            phone.Do("tap Delay or cancel subscription");
            phone.Do("tap Cancel subscription");
            phone.Do("tap It costs too much");
            // The result of the confirming tap is joined with the screen after the alert, so
            // callers can count messages in both.
            var cancelled = phone.Do("tap CANCEL SUBSCRIPTION");
            phone.Do("answer OK");
            return cancelled + phone.Show();
        }

        /// <summary>Opens the pause page from the menu's My Account; returns what the app showed.</summary>
        static string OpenPause(Phone phone)
        {
            // My Account is in the flyout, so the menu is opened first.
            phone.Do("menu");
            phone.Do("tap My Account");
            return phone.Do("tap Pause");
        }

        [Fact]
        public void ScheduleShowsTheOrderAndMovesItToACalendarDay()
        {
            using var backend = new BackendFixture();
            using var phone = JaneOnAccount(backend);
            phone.Do("tap Change order date");
            var schedule = phone.Show();
            // Jan 15, 2027 is the standing order's date. Changes are allowed until Jan 10, five
            // days earlier.
            Assert.Contains("processed and charged on Jan 15, 2027", schedule);
            Assert.Contains("until Jan 10, 2027", schedule);
            Assert.Contains("opened https://track.evlefen.example/1Z999AA10123456784", phone.Do("tap Track your last order"));

            phone.Do("tap CHANGE ORDER DATE");
            phone.Do("tap Select a new order date");
            // Today is not an allowed date, so the update button does not appear.
            phone.Do("pick CalendarControl " + DateTime.Today.ToString("yyyy-MM-dd"));
            Assert.DoesNotContain("UPDATE ORDER DATE", phone.Show());
            // Forty days ahead is past the order's lead days. The service rules test shows a date
            // four days ahead is refused as too early.
            var day = DateTime.Today.AddDays(40);
            phone.Do("pick CalendarControl " + day.ToString("yyyy-MM-dd"));
            // The alert uses the long month name, while the schedule shows the short one.
            Assert.Contains("alert: : Your next order is now scheduled for " + day.ToString("MMMM d, yyyy"), phone.Do("tap UPDATE ORDER DATE"));
            phone.Do("answer OK");
            Assert.Contains("processed and charged on " + day.ToString("MMM d, yyyy"), phone.Show());
        }

        [Fact]
        public void DateDialogMovesTheOrder()
        {
            using var backend = new BackendFixture();
            using var phone = JaneOnAccount(backend);
            phone.Do("tap Change order date");
            phone.Do("tap PICK A DATE");
            Assert.Contains("(dialog open)", phone.Show());
            var day = DateTime.Today.AddDays(30);
            // In the dialog, picking a date moves the order at once, with no separate update tap.
            Assert.Contains("Your next order is now scheduled for " + day.ToString("MMMM d, yyyy"), phone.Do("pick dateEntry " + day.ToString("yyyy-MM-dd")));
            phone.Do("answer OK");
            // The change deadline moves with the order and stays five days before it: 30 days
            // ahead gives a deadline 25 days ahead.
            Assert.Contains("until " + day.AddDays(-5).ToString("MMM d, yyyy"), phone.Show());
        }

        [Fact]
        public void CancelShipmentAsksTheReasonsAndRestartBringsItBack()
        {
            using var backend = new BackendFixture();
            using var phone = JaneOnAccount(backend);
            phone.Do("tap Change order date");
            phone.Do("tap Cancel shipment");
            Assert.Contains("CancellationReasonPopUp", phone.Do("answer Yes"));
            phone.Do("tap Other (please tell us in the comments)");
            // Other needs a comment, so this first submit is refused until Comments is filled in.
            Assert.Contains("Please enter your comments", phone.Do("tap CANCEL SUBSCRIPTION"));
            phone.Do("answer OK");
            phone.Do("type Comments Too many pills");
            Assert.Contains("alert: : Your shipment has been cancelled.", phone.Do("tap CANCEL SUBSCRIPTION"));
            phone.Do("answer OK");
            var cancelled = phone.Show();
            // With the shipment cancelled the page offers a restart instead of a date change.
            Assert.Contains("You don't have any orders scheduled", cancelled);
            Assert.DoesNotContain("CHANGE ORDER DATE", cancelled);

            Assert.Contains("Your shipments have been restarted.", phone.Do("tap RESTART SHIPMENT"));
            phone.Do("answer OK");
            Assert.Contains("CHANGE ORDER DATE", phone.Show());
        }

        // The reasons given for a cancelled shipment answer that cancellation only, not a later one of the subscription.
        [Fact]
        public void CancellingTheSubscriptionAfterAShipmentSendsOneCancellation()
        {
            using var backend = new BackendFixture();
            using var phone = JaneOnAccount(backend);
            phone.Do("tap Change order date");
            phone.Do("tap Cancel shipment");
            phone.Do("answer Yes");
            phone.Do("tap It costs too much");
            phone.Do("tap CANCEL SUBSCRIPTION");
            phone.Do("answer OK");
            // Leaves the shipment flow and reactivates, so that the subscription can then be
            // cancelled from the Account tab.
            phone.Do("back");
            phone.Do("tap REACTIVATE MY SUBSCRIPTION");
            var cancelled = CancelSubscription(phone);
            // Counts the message over the tap's output and the screen together. It must appear
            // exactly once, with no problem alert.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(cancelled, "Your shipment has been cancelled."));
            Assert.DoesNotContain("There was a problem", cancelled);
        }

        // A reasons popup closed unanswered leaves nothing behind for a later cancellation.
        [Fact]
        public void ClosedReasonsPopupAddsNoCancellationToALaterOne()
        {
            using var backend = new BackendFixture();
            using var phone = JaneOnAccount(backend);
            phone.Do("tap Change order date");
            phone.Do("tap Cancel shipment");
            phone.Do("answer Yes");
            // Two backs close the popup without giving a reason and leave the schedule, returning
            // to the Account tab that CancelSubscription starts from.
            phone.Do("back");
            phone.Do("back");
            var cancelled = CancelSubscription(phone);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(cancelled, "Your shipment has been cancelled."));
        }

        // Ravi's next order date has passed: the delay counts from today.
        [Fact]
        public void PauseOfAPastOrderDelaysItFromTodayByTheMonthsChosen()
        {
            using var backend = new BackendFixture();
            using var phone = Phone.Returning(backend, "100640");
            OpenPause(phone);
            phone.Do("tap 2 MONTHS");
            var delayed = phone.Show();
            Assert.Contains("Your next order is delayed by two months.", delayed);
            // Two months count as 56 days from today because the order date has passed. For
            // example, a run on March 1 expects April 26.
            Assert.Contains("It will ship on " + DateTime.Today.AddDays(56).ToString("MMMM d, yyyy"), delayed);
        }

        // With autoship off the reloaded order has no dates to confirm: the app says so and keeps the choice.
        [Fact]
        public void PauseWithAutoshipOffShowsNoEmptyConfirmation()
        {
            using var backend = new BackendFixture();
            using var phone = Phone.Returning(backend, "100234");
            // Turns autoship off through the service, waiting for it to finish, before the pause
            // page loads the order.
            Task.Run(() => IocHelper.Resolve<IServiceModule>().CancelOrder(new AutoShipRequestModel { Cid = "100234", Autoship = false })).Wait();
            OpenPause(phone);
            // Only the alert itself is checked here, not its text.
            Assert.Contains("alert: ", phone.Do("tap 2 MONTHS"));
            phone.Do("answer OK");
            Assert.DoesNotContain("Your next order is delayed by", phone.Show());
            Assert.False(phone.Host.Busy);
        }

        [Fact]
        public void PauseWithoutAStandingOrderSaysTheLoadFailed()
        {
            using var backend = new BackendFixture();
            using var phone = Phone.Returning(backend, "100871");
            // The pause page cannot load a standing order for 100871, so it shows the sync
            // problem.
            Assert.Contains("alert: : " + strings.ProblemInSync, OpenPause(phone));
        }

        [Fact]
        public void TrackingShowsTheLastAndThePreviousOrder()
        {
            using var backend = new BackendFixture();
            using var phone = JaneOnAccount(backend);
            phone.Do("tap Track my order");
            Assert.Contains("Last order was processed on: Nov 15, 2026", phone.Show());
            // Each tracking number opens its own tracking URL.
            Assert.Contains("opened https://track.evlefen.example/1Z999AA10123456784", phone.Do("tap 1Z999AA10123456784"));
            Assert.Contains("opened https://track.evlefen.example/1Z999AA10123450021", phone.Do("tap 1Z999AA10123450021"));
        }

        [Fact]
        public void OrderHistoryOpensAnOrderWithItsTotals()
        {
            using var backend = new BackendFixture();
            using var phone = Phone.Returning(backend, "100234");
            phone.Do("menu");
            phone.Do("tap My Orders");
            var history = phone.Do("tap History") + phone.Show();
            Assert.Contains("OrderHistoryPage", history);
            Assert.Contains("Dec 15, 2026", history);
            // The history row shows the same $29.70 total that the order detail shows.
            Assert.Contains("$29.70", history);

            phone.Do("tap Nov 15, 2026");
            var order = phone.Show();
            Assert.Contains("OrderDetailPage", order);
            Assert.Contains("Order #: EV-100234-0002", order);
            Assert.Contains("$46.00", order);
            Assert.Contains("$3.70", order);
            Assert.Contains("$20.00", order);
            Assert.Contains("$10.00", order);
            Assert.Contains("$29.70", order);
            Assert.Contains("Vitamin B12", order);
            // Tapping Energy takes Vitamin B12 off the shown detail.
            phone.Do("tap Energy");
            Assert.DoesNotContain("Vitamin B12", phone.Show());
        }

        // Omar's order has no refund field: its duties still show and the spinner goes.
        [Fact]
        public void OrderWithoutARefundAmountShowsItsDuties()
        {
            using var backend = new BackendFixture();
            using var phone = Phone.Returning(backend, "100871");
            phone.Do("menu");
            phone.Do("tap My Orders");
            phone.Do("tap History");
            phone.Do("tap Dec 17, 2026");
            Assert.Contains("$12.40", phone.Show());
            Assert.False(phone.Host.Busy);
        }

        [Fact]
        public void DelaySubscriptionPushesTheOrderBackAndCancelTurnsAutoshipOff()
        {
            using var backend = new BackendFixture();
            using var phone = JaneOnAccount(backend);
            phone.Do("tap Delay or cancel subscription");
            Assert.Contains("Jane, thank you for being a subscriber since June 15, 2025!", phone.Show());
            // The number is shown with spaces and dashes but is dialed as digits only.
            Assert.Contains("dial +15555550100", phone.Do("tap +1 800-555-0100"));

            phone.Do("tap DELAY SUBSCRIPTION");
            phone.Do("tap 2 MONTHS");
            var delayed = phone.Show();
            Assert.Contains("Your next order is delayed by two months.", delayed);
            // Jan 15, 2027 plus 56 days is March 12, 2027, since January gives 16 days and
            // February 28. The deadline is five days before that, March 7.
            Assert.Contains("It will ship on March 12, 2027. You can make changes until March 7, 2027.", delayed);

            phone.Do("back");
            // Back returns to the delay-or-cancel page, where cancel opens the reasons popup.
            Assert.Contains("CancellationReasonPopUp", phone.Do("tap Cancel subscription"));
            phone.Do("tap It costs too much");
            Assert.Contains("alert: : Your shipment has been cancelled.", phone.Do("tap CANCEL SUBSCRIPTION"));
            phone.Do("answer OK");
            Assert.Contains("DelayCancelSubscriptionPage", phone.Show());
            // Reads the standing order through the service to confirm autoship is really off, not
            // just that the page says so.
            Assert.False(Task.Run(() => IocHelper.Resolve<IServiceModule>().GetStandingOrder("100234")).Result.Data.AutoShip);
        }

        [Fact]
        public void UnknownCustomerIsOfferedToOrder()
        {
            using var backend = new BackendFixture();
            // Stores an id the backend does not know and pushes DelayCancelSubscriptionPage
            // directly, so the page's own loading meets the unknown customer.
            using var phone = new Phone(backend, settings => settings.AddOrUpdateValue("CustomerID", "999999"));
            phone.Screen.Navigation.PushAsync(new Views.Pause.DelayCancelSubscriptionPage());
            phone.Host.Settle();
            Assert.Contains("(waiting for an answer to the alert)", phone.Show());
            // Answering Yes to the alert opens a link.
            Assert.Contains("opened ", phone.Do("answer Yes"));
        }

        // The rules the jobs rest on, as the service answers the app's calls.
        [Fact]
        public void ServiceKeepsTheOrderRules()
        {
            using var backend = new BackendFixture();
            using var phone = new Phone(backend);
            // The Phone is created first, and the service is then resolved from IocHelper.
            var service = IocHelper.Resolve<IServiceModule>();
            // Runs each async service call on the thread pool and blocks for its result.
            static T Call<T>(Func<Task<T>> call) => Task.Run(call).GetAwaiter().GetResult();
            // Dates are written as MM/dd/yyyy in the invariant culture. The 2027-02-01 form below
            // is refused as invalid.
            string Date(DateTime d) => d.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);

            // A date before the order's lead days, or not a date, is refused and changes nothing.
            var early = Call(() => service.ChangeOrderDate(new ScheduleChangeRequestModel { Cid = "100234", NextOrderDate = Date(DateTime.Today.AddDays(4)) }));
            // Four days ahead is inside the lead days.
            Assert.Equal("Date too early", early.Status);
            Assert.Equal("Invalid date", Call(() => service.ChangeOrderDate(new ScheduleChangeRequestModel { Cid = "100234", NextOrderDate = "2027-02-01" })).Status);
            // Neither refused call changed the date: it is still 01/15/2027.
            Assert.Equal("01/15/2027", Call(() => service.GetStandingOrder("100234")).Data.NextOrderDate);
            Assert.Equal("Customer not found", Call(() => service.ChangeOrderDate(new ScheduleChangeRequestModel { Cid = "1", NextOrderDate = "01/20/2027" })).Status);
            Assert.Equal("No standing order", Call(() => service.CancelOrder(new AutoShipRequestModel { Cid = "100871", Autoship = true })).Status);

            // Reasons: known ids only, and "Other" needs a comment.
            bool Submit(string reasons, string comment) =>
                Call(() => service.SubmitCancellationReasons(new SubmitCancellationReasonsModel { CustomerId = "100234", Reasons = reasons, Comments = comment })).Success;
            // Reasons 3,8 are refused without a comment and accepted with one. 42 is refused as an
            // unknown id.
            Assert.False(Submit("3,8", ""));
            Assert.False(Submit("42", ""));
            Assert.True(Submit("3,8", "Too many pills"));

            // An order of another customer is not shown; a customer without tracking gets none.
            Assert.False(Call(() => service.GetOrder("100871", "T-58213")).Success);
            // A customer without tracking still gets an OK, successful answer, just with a null
            // tracking URL.
            var omar = Call(() => service.GetLastOrderTrackingInfo("100871"));
            Assert.Equal(HttpStatusCode.OK, omar.StatusCode);
            Assert.True(omar.Success);
            Assert.Null(omar.LastOrderTrackingUrl);
        }
    }
}
