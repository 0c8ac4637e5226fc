/*
 * Backs the welcome screen. On creation it fetches the app promo code in the background, persists
 * it to settings under "AppPromocode" and looks up the discount banner text for that code. The
 * offer area is shown only when both requests succeed. The remaining commands push the login,
 * about, assessment and KYC pages, open the subscription terms in the browser, or show the
 * discount popup through popup properties inherited from the base view model. Failures are logged
 * to crash reporting, and only the start command shows an alert, when offline.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.BusinessObjects.Model.Discount;
using Evlefen.BusinessObjects.Model.Login;
using Evlefen.BusinessObjects.Model.Tracking;
using Evlefen.DependencyInjection;
using Evlefen.Helpers;
using Evlefen.ViewModels.Assessment;
using Evlefen.Views.Welcome;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Welcome
{
    public class WelcomeViewModel : BaseViewModel
    {
        WelcomePage welcomePageRef;

        #region public ICommand properties

        /// <summary>
        /// Each command property is expression-bodied, so every read creates a new Command
        /// instance.
        /// </summary>
        public ICommand ShowLogin => new Command(async () => await ShowLoginPage());
        public ICommand ShowAboutEvlefen => new Command(async () => await ShowAboutEvlefenPage());
        public ICommand ClickedStrartOrContinue => new Command(async () => await ExecuteClickedStrartOrContinue());
        /// <summary>
        /// A synchronous command: the popup appears by setting inherited properties, not by
        /// navigation.
        /// </summary>
        public ICommand DiscountMessageTapped => new Command(ExecuteShowDiscountPopUp);
        public ICommand TappedLearnMore => new Command(async () => await ExecuteLearnMore());
        public ICommand OpenAssessmentTapped => new Command(async () => await ExecuteOpenAssessment());

        #endregion

        #region Observable objects

        private string _GetStartedOrContinue;
        public string GetStartedOrContinue
        {
            get => _GetStartedOrContinue;
            set => SetProperty(ref _GetStartedOrContinue, value);
        }

        private string _DiscountBannerMessage;
        public string DiscountBannerMessage
        {
            get => _DiscountBannerMessage;
            set => SetProperty(ref _DiscountBannerMessage, value);
        }

        /// <summary>
        /// Stays false unless both the contact-info and discount requests succeed, so the offer
        /// area is hidden by default and after any failure.
        /// </summary>
        private bool _ShowOfferLayout;
        public bool ShowOfferLayout
        {
            get => _ShowOfferLayout;
            set => SetProperty(ref _ShowOfferLayout, value);
        }

        #endregion

        public WelcomeViewModel(INavigation navigation, WelcomePage welcomePage)
        {
            welcomePageRef = welcomePage;
            navigationRef = navigation;
            // Fixed initial text for the start button; nothing in this class changes it
            // afterwards.
            GetStartedOrContinue = "GET STARTED";
            // Runs on a thread-pool thread and is not awaited. The constructor returns at once,
            // and ShowOfferLayout and DiscountBannerMessage are set from that background thread
            // when the replies arrive.
            Task.Run(async () => await GetAppPromoCodeAndBannerMessage());
        }

        //===========================================================================================================
        private async Task GetAppPromoCodeAndBannerMessage()
        {
            try
            {
                IServiceModule ServiceModule = IocHelper.Resolve<IServiceModule>();
                ContactUsModel contactUsData = await ServiceModule.GetContactInfo();
                // Both the Success flag and an HTTP 200 status are required before the promo code
                // is used.
                if(contactUsData.Success && contactUsData.StatusCode == HttpStatusCode.OK)
                {
                    // Saved before the discount lookup, so the code is persisted even if the
                    // discount request then fails.
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("AppPromocode", contactUsData.Data.AppPromocode);
                    DependencyService.Get<ISettingsService>().Save();

                    // The discount lookup is keyed by the promo code just received.
                    DiscountResponseModel discountData = await ServiceModule.GetDiscountDetailsAsync(contactUsData.Data.AppPromocode);
                    if(discountData.Success && discountData.StatusCode == HttpStatusCode.OK)
                    {
                        ShowOfferLayout = true;
                        DiscountBannerMessage = discountData.Data.BannerPopupMessage;
                    }
                }
            }
            catch(Exception e)
            {
                // There is no alert on failure; the welcome screen just keeps the offer area
                // hidden.
                Crashes.TrackError(e,
                new Dictionary<string, string>
                {
                    {"Filename","WelcomeViewModel.cs" },
                    {"Where","GetAppPromoCodeAndBannerMessage()" }
                });
            }
        }

        //===========================================================================================================
        private async Task ExecuteClickedStrartOrContinue()
        {
            // Offline taps show the lost-connection alert and neither navigate nor log anything.
            if(DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                await welcomePageRef.Navigation.PushAsync(new StartAssessPage());
                // The purchase event is logged only after the push completes, using this fixed
                // list of name/value pairs.
                List<Tuple<string, string>> purchaseList = new List<Tuple<string, string>>
                {
                    new Tuple<string, string>("TransactionId","1234567890"),
                    new Tuple<string, string>("Grand Total","25"),
                    new Tuple<string, string>("Country","US"),
                    new Tuple<string, string>("Sub Total","20"),
                    new Tuple<string, string>("Tax","3"),
                    new Tuple<string, string>("Shipping","2")
                };

                IAnalytics analytics = IocHelper.Resolve<IAnalytics>();
                analytics.LogPurchase(purchaseList);
            }
            else
                await welcomePageRef.DisplayAlert("", strings.LostInternet, strings.OK);
        }

        //===========================================================================================================
        private async Task ShowLoginPage() => await welcomePageRef.Navigation.PushAsync(new LoginPage());

        //===========================================================================================================
        private async Task ShowAboutEvlefenPage() => await welcomePageRef.Navigation.PushAsync(new Views.Welcome.AboutPage());

        //===========================================================================================================

        private void ExecuteShowDiscountPopUp()
        {
            try
            {
                // The popup title is the banner text loaded at startup; until that load finishes
                // it is null. The popup's single button reads "START ASSESSMENT".
                ShowWhyWeAsk = true;
                WhyWeAskTitle = DiscountBannerMessage;
                WhyWeAskSingleButtonText = "START ASSESSMENT";
            }
            catch(Exception e)
            {
                Crashes.TrackError(e,
                new Dictionary<string, string>
                {
                    {"Filename","WelcomeViewModel.cs" },
                    {"Where","ExecuteShowDiscountPopUp()" }
                });
            }
        }

        //===========================================================================================================
        private async Task ExecuteLearnMore()
        {
            try
            {
                // Opens the terms page at its cancellation-policy section. An exception from the
                // browser call is logged and otherwise ignored.
                await Browser.OpenAsync("https://www.supplements.example/TermsAndConditions.cfm#Subscriptions_Cancellation_Policy");
            }
            catch(Exception e)
            {
                Crashes.TrackError(e,
                new Dictionary<string, string>
                {
                    {"Filename","WelcomeViewModel.cs" },
                    {"Where","ExecuteLearnMore()" }
                });
            }
        }

        //===========================================================================================================
        private async Task ExecuteOpenAssessment()
        {
            try
            {
                // The KYC page is pushed onto the welcome page's own navigation stack; failures
                // are only logged.
                await welcomePageRef.Navigation.PushAsync(new KycPage());
            }
            catch(Exception e)
            {
                Crashes.TrackError(e,
                new Dictionary<string, string>
                {
                    {"Filename","WelcomeViewModel.cs" },
                    {"Where","ExecuteOpenAssessment()" }
                });
            }
        }
    }
}
