/*
 * Loads the signed-in customer's standing order and shows their first name, next order date and
 * subscription start on a page that offers to delay or cancel. The constructor keeps the page,
 * starts the load without waiting for it and wires the back command, so the bound properties fill
 * in only once the service call returns. The load checks connectivity, reads the customer ID from
 * settings and asks the service module for the standing order. It answers each failure case with
 * an alert on the kept page, and the delay and cancel commands open the same next page with
 * different flags.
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
    class DelayCancelSubscriptionViewModel : BaseViewModel
    {
        #region Instance Variables
        /// <summary>
        /// Page used for every alert and navigation call; only the constructor assigns it.
        /// </summary>
        DelayCancelSubscriptionPage DelayCancelSubscriptionPageRef;
        string firstName;
        string subscriberSinceDate;
        string _NextOrderDate;
        #endregion

        #region Public Properties
        public string FirstName { get => firstName; set => SetProperty(ref firstName, value); }
        public string SubscriberSinceDate { get => subscriberSinceDate; set => SetProperty(ref subscriberSinceDate, value); }
        public string NextOrderDate { get => _NextOrderDate; set => SetProperty(ref _NextOrderDate, value); }
        #endregion

        #region Commands
        /// <summary>
        /// Each read of these properties builds a new Command, so a binding gets a fresh instance
        /// every time it reads the property.
        /// </summary>
        public ICommand DelaySubscriptionTapped => new Command(async () => await ExecuteDelaySubTapped());
        public ICommand CancelSubTapped => new Command(async () => await ExecuteCancelTapped());
        public ICommand CallCustomerCare => new Command(ExecuteCallCustomerCare);
        #endregion

        #region Constructor
        public DelayCancelSubscriptionViewModel(DelayCancelSubscriptionPage delayCancelSubscriptionPage)
        {
            DelayCancelSubscriptionPageRef = delayCancelSubscriptionPage;

            // The returned task is discarded, so the constructor finishes before any data arrives
            // and exceptions from the load are handled by that method's own catch.
            _ = GetScheduledDate();

            ClickBack = new Command(async () => await ExecuteBack());
        }
        #endregion

        #region ExecuteGetScheduledDate
        async Task GetScheduledDate()
        {
            try
            {
                // With no connection, no progress is shown and the lost-internet alert appears;
                // the HideProgress call at the end still runs.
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
                            // The three properties change only when the call succeeds and the
                            // order has AutoShip set; otherwise they keep their initial null
                            // values.
                            if (result.Data.AutoShip)
                            {
                                NextOrderDate = result.Data.NextOrderDate;
                                FirstName = result.Data.FirstName;
                                if (!string.IsNullOrWhiteSpace(result.Data.SubscriptionDate))
                                {
                                    // Reformats the subscription date as the full month name, the
                                    // day without a leading zero and a four-digit year;
                                    // DateTime.Parse reads the input by the current culture.
                                    SubscriberSinceDate = DateTime.Parse(result.Data.SubscriptionDate).ToString("MMMM d, yyyy");
                                }
                            }
                        }
                        else if (result.Data.ResponseMessage.Contains("Customer not found"))
                        {
                            // Reached when the call was not successful and its response message
                            // mentions the customer not being found; Yes opens the shopping link
                            // read from settings, with a built-in default.
                            if (await DelayCancelSubscriptionPageRef.DisplayAlert("", "Looks like you haven't placed an order with us. Would you like to place one?", strings.Yes, strings.No))
                            {
                                await Browser.OpenAsync(DependencyService.Get<ISettingsService>().GetValueOrDefault("recoURL", "https://www.shop.example"));
                            }
                        }
                        else
                        {
                            await DelayCancelSubscriptionPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                        }
                    }

                    else
                    {
                        await DelayCancelSubscriptionPageRef.DisplayAlert("", result.Status, strings.OK);
                    }
                }
                else
                {
                    await DelayCancelSubscriptionPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                              { "Filename", "DelayCancelSubscriptionViewModel.cs" },
                                              { "Where", "GetScheduledDate()" },
                                         });
                await DelayCancelSubscriptionPageRef.DisplayAlert("", "There was a problem", strings.OK);
            }

            // Runs after every branch, including the catch, so the progress indicator is hidden
            // whether or not it was shown.
            DependencyService.Get<IProgressService>().HideProgress();
        } 
        #endregion

        #region  ExecuteOrCancelTapped
        async Task ExecuteCancelTapped()
        {
            await DelayCancelSubscriptionPageRef.Navigation.PushAsync(new CancelSubscriptionPage(false));
        }
        #endregion

        #region ExecuteDelaySubTapped
        async Task ExecuteDelaySubTapped()
        {
            await DelayCancelSubscriptionPageRef.Navigation.PushAsync(new CancelSubscriptionPage(true));
        } 
        #endregion

        #region ClickBack
        async Task ExecuteBack()
        {
            await DelayCancelSubscriptionPageRef.Navigation.PopAsync();
        } 
        #endregion

        #region ExecuteCallCustomerCare
        void ExecuteCallCustomerCare()
        {
            try
            {
                // Failures to open the dialer, for example on a device without phone support, are
                // reported to Crashes and otherwise ignored; the user sees no alert.
                PhoneDialer.Open("+15555550100");
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                                              { "Filename", "DelayCancelSubscriptionViewModel.cs" },
                                              { "Where", "ExecuteCallCustomerCare()" },
                                         });
            }
        } 
        #endregion
    }
}
