/*
 * Backs the account screen: it loads the customer's shipping name and address for display, routes
 * taps on account menu items to pages, browser links or logout, and can turn the subscription's
 * autoship back on. The customer ID stored in settings at login keys both service calls. Logout
 * moves that ID into OldCustomerID, which the login view model compares on the next sign-in.
 * Service calls check connectivity, wrap their work in the progress overlay and log exceptions to
 * App Center Crashes. Alerts and page pushes go through the MyAccountPage passed to the
 * constructor.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Evlefen.BusinessObjects;
using Evlefen.AnalyticsService;
using Evlefen.DependencyInjection;
using Evlefen.BusinessObjects.Model.Autoship;
using Xamarin.Essentials;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;
using System.Collections.Generic;
using System.Linq;

namespace Evlefen
{
    public class MyAccountViewModel : BaseViewModel
    {
        /// <summary>
        /// The owning page; alerts, page pushes and the status-bar change go through it.
        /// </summary>
        MyAccountPage myAccountPageRef;

        private string _DisplayName;
        private string _FirstName;
        private string _FormattedAddress;
        /// <summary>
        /// Set to true only after a successful reactivation.
        /// </summary>
        private bool _ShowWelcomeBackView;

        public string DisplayName
        {
            get { return _DisplayName; }
            set { SetProperty(ref _DisplayName, value); }
        }

        public string FirstName
        {
            get { return _FirstName; }
            set { SetProperty(ref _FirstName, value); }
        }

        public bool ShowWelcomeBackView
        {
            get { return _ShowWelcomeBackView; }
            set
            {
                SetProperty(ref _ShowWelcomeBackView, value);
            }
        }

        /// <summary>
        /// The command parameter is the menu key matched in ExecuteAccItemTapped;
        /// GotoEditShippingAddress ignores its parameter.
        /// </summary>
        public ICommand AccountItemTapped => new Command(async (x) => await ExecuteAccItemTapped(x));

        public ICommand GotoEditShippingAddress => new Command(async (x) => await ExecuteChangeAddress());

        /// <summary>
        /// Expects the target tab index as a string, such as "2".
        /// </summary>
        public ICommand NavigatePages => new Command((x) => ExecuteNavigateToPages(x));

        public ICommand ReactivateSubscriptionTapped => new Command(async () => await ExecuteReactivateSubscription());

        public ICommand RetakeAssessmentTapped => new Command(async () => await ExecuteRetakeAssessment());


        public string FormattedAddress
        {
            get
            {
                return _FormattedAddress;
            }

            set
            {
                SetProperty(ref _FormattedAddress, value);
            }
        }

		#region Constructor
		public MyAccountViewModel(INavigation navigation, MyAccountPage myAccountPage)
		{
			navigationRef = navigation;
			myAccountPageRef = myAccountPage; 
		}
		#endregion


        internal async Task GetBillingShippingDeets()
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    // The ID saved at login; if none was saved, the empty string is sent as is.
                    var cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    var result = await IocHelper.Resolve<IServiceModule>().GetBillingShippingInfo(cid);
                    if (result.StatusCode == HttpStatusCode.OK && result.Success)
                    {
                        // The display fields change only when Address1 is non-empty; otherwise
                        // they keep their previous values.
                        if(!string.IsNullOrEmpty(result.Data.Shipping.Address1))
                        {
                            FormattedAddress = "Deliver to - " + result.Data.Shipping.Address1;
                            DisplayName = result.Data.Shipping.FirstName + " " + result.Data.Shipping.LastName;
                            FirstName = result.Data.Shipping.FirstName;
                        }
                        // Inherited GrayOutPages is the inverse of autoship: AutoShip true gives
                        // false, and any other value gives true.
                        GrayOutPages = result.Data.AutoShip == true ? false : true;
                    }
                    else
                        await myAccountPageRef.DisplayAlert("", result.Status, strings.OK);

                }
                else
                    await myAccountPageRef.DisplayAlert("", strings.LostInternet, strings.OK);

            }
            catch (Exception ex)
            {
                // Exceptions here are only logged; the user sees no alert.
                Crashes.TrackError(ex, new Dictionary<string, string> { { "Filename", "MyAccountViewModel.cs" }, { "Where", "GetBillingShippingDeets()" } });
            }
            // Placed after the try/catch, so it runs on every path, including the offline one
            // where the overlay was never shown.
            DependencyService.Get<IProgressService>().HideProgress();
        }

        private async Task ExecuteChangeAddress()
        {
            // The "ShippingAddress" argument is passed to the BillingShippingPage constructor.
            await myAccountPageRef.Navigation.PushAsync(new BillingShippingPage("ShippingAddress"));
        }

        

        private async Task ExecuteAccItemTapped(object x)
        {
            // A non-string parameter becomes null and, like an unknown key, matches no case, so
            // nothing happens.
            switch (x as string)
            {
                case "EvlefenlInfo":
                    await myAccountPageRef.Navigation.PushAsync(new Views.EvlefenlInfo.EvlefenlInfoPage());
                    break;
                case "PaymentShipping":
                    await myAccountPageRef.Navigation.PushAsync(new Views.Payment.PaymentShippingPage());
                    break;
                case "ChangeOrderDate":
                    await myAccountPageRef.Navigation.PushAsync(new SchedulePage());
                    break;
                case "TrackOrder":
                    await myAccountPageRef.Navigation.PushAsync(new Views.TrackOrder.TrackingPage());
                    break;
                case "Reminders":
                    await myAccountPageRef.Navigation.PushAsync(new NotificationPage());
                    break;
                case "CancelSubscription":
                    await myAccountPageRef.Navigation.PushAsync(new Views.Pause.DelayCancelSubscriptionPage());
                    break;
                case "ReferAFriend":
                    // This case, GetHelp and TermsAndConditions open the system browser instead of
                    // pushing a page.
                    await Browser.OpenAsync("https://www.vitaminstore.example/refer/");
                    break;
                case "AboutEvlefen":
                    await myAccountPageRef.Navigation.PushAsync(new Views.Welcome.AboutPage());
                    break;
                case "GetHelp":
                    await Browser.OpenAsync("https://booking.appointy.com/supportdesk");
                    break;
                case "TermsAndConditions":
                    await Browser.OpenAsync("https://www.vitaminstore.example/TermsAndConditions.cfm");
                    break;
                case "Logout":
                    await ExecuteLogout();
                    break;
            }

        }

       

        private async Task ExecuteReactivateSubscription()
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    IServiceModule serviceModule = IocHelper.Resolve<IServiceModule>();
                    // The request carries the stored customer ID with Autoship set to true and is
                    // sent through CancelOrder.
                    AutoShipRequestModel model = new AutoShipRequestModel();
                    model.Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    model.Autoship = true;

                    var result = await serviceModule.CancelOrder(model);
                    if (result.StatusCode == HttpStatusCode.OK)
                    {
                        if (result.Status == "Success")
                        {
                            // Reloading refreshes the address and recomputes GrayOutPages.
                            // GetBillingShippingDeets shows and hides the overlay itself, so the
                            // HideProgress that follows only repeats that.
                            await GetBillingShippingDeets();
                            DependencyService.Get<IProgressService>().HideProgress();
                            ShowWelcomeBackView = true;
                            myAccountPageRef.ChangeStatusBarToWhite();
                        }
                        else
                        {
                            DependencyService.Get<IProgressService>().HideProgress();
                            await myAccountPageRef.DisplayAlert("", "Sorry, looks like there was a problem. Please try again after sometime.", strings.OK);
                        }
                        
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress(); 
                        // A non-OK HTTP status shows result.Status as the alert text.
                        await myAccountPageRef.DisplayAlert("", result.Status, strings.OK);
                    }
                }
                else
                    await myAccountPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> { { "Filename", "MyAccountViewModel.cs" }, { "Where", "PerformCancelOrder()" } });
                DependencyService.Get<IProgressService>().HideProgress();
                await myAccountPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }
        }

        private async Task ExecuteLogout()
        {
            IocHelper.Resolve<IAnalytics>().LogEvent("Home Page", "Logout Button", "User Actions/Clicks");
            // Choosing "No" leaves everything unchanged.
            bool result = await myAccountPageRef.DisplayAlert("", "Are you sure you want to logout?", "Yes", "No");
            if (result)
            {
                // The welcome page is pushed before the others are removed, so the stack never
                // becomes empty.
                await navigationRef.PushAsync(new Views.Welcome.WelcomePage());
                // The stack trimming and the settings cleanup both run only inside this check.
                if (Application.Current.MainPage.Navigation != null)
                {
                    // This takes every page except the top one. For example, the stack [Landing,
                    // MyAccount, Welcome] has Count 3, so Take(2) removes Landing and MyAccount.
                    // The list is a copy because RemovePage changes NavigationStack during the
                    // loop.
                    var pagesToRemove = Application.Current.MainPage.Navigation.NavigationStack.ToList().Take(Application.Current.MainPage.Navigation.NavigationStack.Count - 1).ToList();
                    for (int i = 0; i < pagesToRemove.Count; i++)
                    {
                        Application.Current.MainPage.Navigation.RemovePage(pagesToRemove[i]);
                    }

                    // OldCustomerID lets the next login tell whether a different customer signed
                    // in and, if so, clear local notifications.
                    var customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("OldCustomerID", customerId);
                    DependencyService.Get<ISettingsService>().RemoveValue("CustomerID");
                    // These flags are removed so the next login starts without them.
                    DependencyService.Get<ISettingsService>().RemoveValue("DataLoaded");
                    DependencyService.Get<ISettingsService>().RemoveValue("IsTermsAndConditionAccepted");
                    DependencyService.Get<ISettingsService>().Save();
                }
            }

        }

        private async Task ExecuteRetakeAssessment()
        {
            await myAccountPageRef.Navigation.PushAsync(new Views.Welcome.KycPage());
        }

        private void ExecuteNavigateToPages(object x)
        {
            string pageToNavigate = (string)x;
            Views.Landing.LandingTabbedPage landingTabbedPage = new Views.Landing.LandingTabbedPage();
            // The string is parsed as a tab index, so "2" selects Children[2]. Non-numeric text
            // throws FormatException, and an index past the last tab throws
            // ArgumentOutOfRangeException.
            landingTabbedPage.CurrentPage = landingTabbedPage.Children[Int32.Parse(pageToNavigate)];
            // Replacing MainPage discards the whole current navigation stack, including this page.
            Application.Current.MainPage = new Xamarin.Forms.NavigationPage(landingTabbedPage);
        }

        private void ExecuteBack()
        {
            navigationRef.PopAsync();
        }
    }

}
