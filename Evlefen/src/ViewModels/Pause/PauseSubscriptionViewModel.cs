/*
 * Lets a subscriber push their next order back by one, two or three fixed 28-day "months", then
 * shows the confirmed shipping date and last change date. The page passes in the current next
 * order date; the delay command parses it, computes and sends the new date through the service
 * module. On success it reloads the standing order to read the dates the service now reports,
 * which the reload leaves in a field the delay method reads right after awaiting it. Two boolean
 * properties switch the page from the month choice to the confirmation, starting with the choice
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects;
using Evlefen.DependencyInjection;
using Evlefen.Views.Pause;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Pause
{
    public class PauseSubscriptionViewModel : BaseViewModel
    {
        #region InstanceVariables
        PauseSubscriptionPage PauseSubscriptionPage;
        string _NextOrderDate;
        bool _ShowPushedBackView = false;
        bool _ShowDelayMonthsView = true;
        string willShipOnDate;
        string lastDayChangeDate;
        /// <summary>
        /// Holds the last standing order loaded with AutoShip set; it is never cleared, so a later
        /// reload that fails leaves the earlier value in place.
        /// </summary>
        StandingOrderData standingOrderData;
        #endregion

        #region Commands
        public ICommand CallCustomerCare => new Command(ExecuteCallCustomerCare);
        /// <summary>
        /// The command parameter arrives untyped and is passed straight to the delay method, which
        /// expects "1", "2" or "3".
        /// </summary>
        public ICommand TappedDelay => new Command(async (x) => await ExecuteDelaySubscription(x));
        #endregion

        #region Public Variables
        /// <summary>
        /// These start with the month choice shown and the confirmation hidden; only a successful
        /// delay flips both.
        /// </summary>
        public bool ShowPushedBackView { get => _ShowPushedBackView; set => SetProperty(ref _ShowPushedBackView, value); }
        public bool ShowDelayMonthsView { get => _ShowDelayMonthsView; set => SetProperty(ref _ShowDelayMonthsView, value); }
        public string WillShipOnDate { get => willShipOnDate; set => SetProperty(ref willShipOnDate, value); }
        public string LastDayChangeDate { get => lastDayChangeDate; set => SetProperty(ref lastDayChangeDate, value); }
        string _MonthsText;
        /// <summary>
        /// Holds the chosen period in words with a trailing period, such as "two months."; it is
        /// set together with the confirmation dates.
        /// </summary>
        public string MonthsText { get => _MonthsText; set => SetProperty(ref _MonthsText, value); } 
        #endregion

        #region Constructor
        /// <summary>
        /// The next order date is kept as an unparsed string; it is first parsed when the delay
        /// command runs, so a bad value surfaces only then, through that method's catch.
        /// </summary>
        public PauseSubscriptionViewModel(PauseSubscriptionPage pauseSubscriptionPage, string nextOrderDate)
        {
            PauseSubscriptionPage = pauseSubscriptionPage;
            ClickBack = new Command(async () => await ExecuteBack());
            _NextOrderDate = nextOrderDate;
        }
        #endregion

        #region ExecuteGetScheduledDate
        /// <summary>
        /// Called only after a successful date change; it reports its own failures with alerts and
        /// does not rethrow, so the caller continues and reads standingOrderData whether or not
        /// this load succeeded.
        /// </summary>
        async Task GetScheduledDate()
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    string customerID = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    var client = IocHelper.Resolve<IServiceModule>();

                    var result = await client.GetStandingOrder(customerID);

                    if (result.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        if (result.Success)
                        {
                            // Only an AutoShip order is stored; a successful call without AutoShip
                            // leaves the field unchanged.
                            if (result.Data.AutoShip)
                            {
                                standingOrderData = result.Data;
                            }
                        }
                        else if (result.Data.ResponseMessage.Contains("Customer not found"))
                        {
                            if (await PauseSubscriptionPage.DisplayAlert("", "Looks like you haven't placed an order with us. Would you like to place one?", strings.Yes, strings.No))
                            {
                                await Browser.OpenAsync(DependencyService.Get<ISettingsService>().GetValueOrDefault("recoURL", "https://www.shop.example"));
                            }
                        }
                        else
                        {
                            await PauseSubscriptionPage.DisplayAlert("", strings.ProblemInSync, strings.OK);
                        }
                    }

                    else
                    {
                        await PauseSubscriptionPage.DisplayAlert("", result.Status, strings.OK);
                    }
                }
                else
                {
                    await PauseSubscriptionPage.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                              { "Filename", "PauseSubscriptionViewModel.cs" },
                                              { "Where", "GetScheduledDate()" },
                                         });
                await PauseSubscriptionPage.DisplayAlert("", "There was a problem", strings.OK);
            }

            // Hides the progress indicator before returning, so it is already hidden by the time
            // the caller sets the confirmation fields.
            DependencyService.Get<IProgressService>().HideProgress();
        }
        #endregion

        #region ExecuteDelaySubscription
        async Task ExecuteDelaySubscription(object x)
        {
            try
            {
                // A direct cast, so a non-string parameter throws InvalidCastException into the
                // catch.
                string months = (string)x;

                string MonthsinWords = string.Empty;

                // Parsed with the current culture; a null or unparseable date throws and lands in
                // the catch before any service call.
                DateTime NewDate = DateTime.Parse(_NextOrderDate);

                // A "month" is fixed at 28 days, so the date moves by 28, 56 or 84 days; e.g. June
                // 10 plus "2" gives August 5. A date already past moves from today.
                if (NewDate <= DateTime.Now)
                {
                    NewDate = DateTime.Now;
                }
                switch (months)
                {
                    case "1":
                        NewDate = NewDate.AddDays(28);
                        MonthsinWords = "one month.";
                        break;

                    case "2":
                        NewDate = NewDate.AddDays(56);
                        MonthsinWords = "two months.";
                        break;

                    case "3":
                        NewDate = NewDate.AddDays(84);
                        MonthsinWords = "three months.";
                        break;

                    // Any other value leaves the date unchanged, so that date is sent as the new
                    // order date and MonthsinWords stays empty.
                    default:
                        break;
                }

                // For a choice of "3", 84 days are added and the result is sent as two-digit
                // month, two-digit day and four-digit year; the time of day from DateTime.Now is
                // dropped.
                string FormattedDate = NewDate.ToString("MM/dd/yyyy");

                // The connectivity check comes after the date is computed, so a parse or cast
                // failure reports "There was a problem" even when offline.
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    string customerID = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    var client = IocHelper.Resolve<IServiceModule>();

                    var Schedulemodel = new ScheduleChangeRequestModel()
                    {
                        Cid = customerID,
                        NextOrderDate = FormattedDate
                    };

                    var scheduleResponse = await client.ChangeOrderDate(Schedulemodel);

                    if (scheduleResponse.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        // Success is decided by the exact text "Success" in Status, compared
                        // case-sensitively; any other text shows the generic retry alert.
                        if (scheduleResponse.Status == "Success")
                        {
                            // Reloads the order so the displayed dates come from the service
                            // rather than from the date computed here; this call shows and hides
                            // its own progress indicator.
                            await GetScheduledDate();

                            // standingOrderData is only set when the reload succeeds with AutoShip
                            // true; if it is still null here, the exception goes to the catch,
                            // which reports it before the views switch to the confirmation.
                            WillShipOnDate = DateTime.Parse(standingOrderData.TrueOrderDate).ToString("MMMM d, yyyy");
                            LastDayChangeDate = DateTime.Parse(standingOrderData.LastDayOrderChange).ToString("MMMM d, yyyy");

                            MonthsText = MonthsinWords;

                            ShowDelayMonthsView = false;

                            // Hiding the choice and showing the confirmation happen only on this
                            // path; every failure leaves the choice view shown so the user can
                            // pick again.
                            ShowPushedBackView = true;
                        }
                        else
                        {
                            await PauseSubscriptionPage.DisplayAlert("", "Sorry, looks like there was a problem. Please try again after sometime.", strings.OK);
                        }
                    }
                    else
                    {
                        // A non-OK HTTP status shows the service's status text as the alert
                        // message.
                        await PauseSubscriptionPage.DisplayAlert("", scheduleResponse.Status, strings.OK);
                    }
                }
                else
                {
                    await PauseSubscriptionPage.DisplayAlert("", strings.LostInternet, strings.OK);
                }

                // Inside the try, so an exception thrown after ShowProgress skips this line and the
                // catch hides the progress.
                DependencyService.Get<IProgressService>().HideProgress();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                              { "Filename", "PauseSubscriptionViewModel.cs" },
                                              { "Where", "ExecuteDelaySubscription()" },
                                         });
                DependencyService.Get<IProgressService>().HideProgress();
                await PauseSubscriptionPage.DisplayAlert("", "There was a problem", strings.OK);
            }
        } 
        #endregion

        #region ClickBack
        async Task ExecuteBack()
        {
            await PauseSubscriptionPage.Navigation.PopAsync();
        } 
        #endregion

        #region ExecuteCallCustomerCare
        void ExecuteCallCustomerCare()
        {
            try
            {
                // Dialer failures are reported to Crashes only; no alert is shown.
                PhoneDialer.Open("+15555550100");
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                              { "Filename", "PauseSubscriptionViewModel.cs" },
                                              { "Where", "ExecuteCallCustomerCare()" },
                                         });
            }
        } 
        #endregion
    }
}
