/*
 * Drives the home screen. On refresh it fetches the customer's profile using the stored customer
 * ID. It shows the next ship date when that date is in the future, greys out pages when auto-ship
 * is off, copies profile fields and links into settings, and greets the customer by hour. The
 * greeting reads the first name back from settings, so it runs only after the new name is saved.
 * Logout asks for confirmation, pushes the welcome page, strips every earlier page from the main
 * stack and clears the login keys. Dialogs and the menu action go through the owning page held in
 * landingPageRef.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects;
using Evlefen.DependencyInjection;
using Evlefen.Views.Welcome;
using Xamarin.Forms;

namespace Evlefen
{

    public class LandingPageViewModel : BaseViewModel
    {
        private readonly LandingPage landingPageRef;
        /// <summary>
        /// Holds the last response whose status was OK and whose Success was true; a failed load
        /// leaves it unchanged.
        /// </summary>
        public LandingPageModel landingData;
        private string _RightNavBtnText = "Logout";
        private string _GreetingMsg;
        /// <summary>
        /// Starts empty and changes only when a ship date later than now is parsed, so a past or
        /// missing date keeps the previous text.
        /// </summary>
        private string _NextOrderDate=string.Empty;
        public string RightNavBtnText
        {
            get
            {
                return _RightNavBtnText;
            }

            set
            {
                SetProperty(ref _RightNavBtnText, value);
            }
        }

        public string GreetingMessage
        {
            get
            {
                return _GreetingMsg;
            }

            set
            {
                SetProperty(ref _GreetingMsg, value);
            }
        }

        public string NextOrderDate
        {
            get
            {
                return _NextOrderDate;
            }

            set
            {
                SetProperty(ref _NextOrderDate, value);
            }
        }

        private Command ClickRefreshCommand;

        /// <summary>
        /// Runs the logout confirmation flow; the command is created on first access and reused
        /// after that.
        /// </summary>
        public Command ClickRefresh => ClickRefreshCommand ??
                    (ClickRefreshCommand = new Command(async () => await ExecuteLogout()));


        public LandingPageViewModel(INavigation navigation, LandingPage landingPage)
        {
            landingPageRef = landingPage;
            navigationRef = navigation;
            // Both flags come from the base view model, and the menu command forwards to the
            // page's own menu handler.
            ShowMenuButton = true;
            ShowRefreshBtn = true;
            ClickMenu = new Command(ExecuteMenu);
        }

        private void ExecuteMenu()
        {
 
            landingPageRef.ExecuteMenuClicked();

        }

        private async Task ExecuteLogout()
        {
            await HandleLogoutAction();
        }

        internal async Task Refresh()
        {
           await GetPillData();
        }

        private void SetGreetingMessage()
        {
            DateTime time = DateTime.Now;
            // Hours 0–11 give morning, 12–17 afternoon and 18–23 evening; at 17:59 the hour is 17,
            // so the greeting is afternoon. If no first name is stored, the salutation ends with
            // nothing after the comma.
            if (time.Hour < 12)
                GreetingMessage = "Good morning, " + DependencyService.Get<ISettingsService>().
                    GetValueOrDefault("FirstName", string.Empty);
            else if (time.Hour < 18)
                GreetingMessage = "Good afternoon, " + DependencyService.Get<ISettingsService>().
                    GetValueOrDefault("FirstName", string.Empty);
            else
                GreetingMessage = "Good evening, " + DependencyService.Get<ISettingsService>().
                    GetValueOrDefault("FirstName", string.Empty);
        }

        public async Task GetPillData()
        {
            // Offline, no request is sent and the lost-internet alert is shown instead; the
            // HideProgress call at the end runs on both paths.
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                //Call service
                string custID = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                // An empty ID is sent when none is stored.
                LandingPageModel response = await IocHelper.Resolve<IServiceModule>().GetPillInformation(custID);
                if (response.StatusCode == HttpStatusCode.OK && response.Success == true)
                {
                    landingData = response;
                    if (!string.IsNullOrEmpty(response.Data.ProfileInformation.NextOrderShipDate))
                    {
                        // Only a two-digit month and day with a four-digit year parse; any other
                        // form keeps the previous text. The display form spells out the month and
                        // drops the day's leading zero.
                        if (DateTime.TryParseExact(response.Data.ProfileInformation.NextOrderShipDate,
                            "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime shipDate)
                            && shipDate > DateTime.Now)
                        {
                            NextOrderDate = shipDate.ToString("MMMM d, yyyy");
                        }
                    }
                    // Pages are greyed out whenever auto-ship is off.
                    GrayOutPages = !response.Data.ProfileInformation.AutoShip;
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("FirstName", response.Data.ProfileInformation.FirstName);
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("LastName", response.Data.ProfileInformation.LastName);
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("Email", response.Data.ProfileInformation.Email);
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("recoURL", response.Data.ProfileInformation.RecommendationsUrl);
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("MedicationsUrl", response.Data.ProfileInformation.MedicationsUrl);
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("BrochureUrl", response.Data.ProfileInformation.BrochureUrl);
                    // Marks a completed load; logout removes this key again.
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("DataLoaded", true);
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("CustomerCareTimings",
                        response.Data.CustomerCareTimings);
                    DependencyService.Get<ISettingsService>().Save();
                    // Must follow the saves above, because the greeting reads FirstName back from
                    // settings.
                    SetGreetingMessage();
                    IocHelper.Resolve<IAnalytics>().LogUserId(response.Data.ProfileInformation.Email);
                }
                else
                {
                   // The service's own status text becomes the alert message.
                   await landingPageRef.DisplayAlert(string.Empty, response.Status, strings.OK);
                }
            }
            else
            {
               await landingPageRef.DisplayAlert(string.Empty, strings.LostInternet, strings.OK);         
            }
            DependencyService.Get<IProgressService>().HideProgress();
        }

        internal async Task HandleLogoutAction()
        {
            // The event is logged before the dialog, so it is recorded even when the user picks
            // No.
            IocHelper.Resolve<IAnalytics>().LogEvent("Home Page", "Logout Button", "User Actions/Clicks");
            bool result = await landingPageRef.DisplayAlert(string.Empty, "Are you sure you want to logout?", "Yes", "No");
            if (result)
            {

                Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new WelcomePage());

                if (Application.Current.MainPage.Navigation != null)
                {
                    // Takes every page except the top one, the welcome page, which is now the
                    // app's only page, so nothing is left below it to remove.
                    var pagesToRemove = Application.Current.MainPage.Navigation.NavigationStack.ToList().
                        Take(Application.Current.MainPage.Navigation.NavigationStack.ToList().Count - 1);

                    // The list is built first so that removing pages does not change the stack
                    // while the query is still reading it.
                    var pagesList = pagesToRemove.ToList();

                    for (int i = 0; i < pagesList.Count; i++)
                    {
                        Application.Current.MainPage.Navigation.RemovePage(pagesList[i]);
                    }

                    // The current ID is kept as OldCustomerID before the login keys are cleared.
                    // These keys are cleared only when the main page's navigation exists.
                    var custID = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("OldCustomerID", custID);
                    DependencyService.Get<ISettingsService>().RemoveValue("CustomerID");
                    DependencyService.Get<ISettingsService>().RemoveValue("IsTermsAndConditionAccepted");
                    DependencyService.Get<ISettingsService>().RemoveValue("DataLoaded");
                    DependencyService.Get<ISettingsService>().Save();
                }
            }
        }
    }
}
