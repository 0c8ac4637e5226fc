/*
 * Loads the content for the credits page of the app: referral HTML for a web view plus a list of
 * the customer's upcoming credit transactions. The page calls GetContactInfo, which checks
 * connectivity, shows a progress indicator, fetches the referral HTML through the service module,
 * then awaits GetCredits before hiding progress. The results reach the page through bound
 * properties raised via SetProperty, and alerts and navigation go through the stored page
 * reference.
 */
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects.Model.Credits;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Evlefen
{
    public class ReferAFriendViewModel : BaseViewModel
    {
        /// <summary>
        /// Used for alerts, popping navigation and as the target of the menu and home commands, so
        /// it must be non-null at construction.
        /// </summary>
        private readonly ReferAFriendPage referAFriendPageRef;
        private WebViewSource _HtmlSource;
        private ObservableCollection<Transaction> _UpcomingCredits;
        private bool _ShowUpcomingList;
        public WebViewSource HtmlSource 
        {
            get => _HtmlSource;
            set => SetProperty(ref _HtmlSource, value);
        }
        public ObservableCollection<Transaction> UpcomingCreditList
        {
            get => _UpcomingCredits;
            set => SetProperty(ref _UpcomingCredits, value);
        }
        public bool ShowUpcomingList
        {
            get => _ShowUpcomingList;
            set => SetProperty(ref _ShowUpcomingList, value);
        }
        public ReferAFriendViewModel(INavigation navigation, ReferAFriendPage referAFriendPage)
        {
            referAFriendPageRef = referAFriendPage;
            navigationRef = navigation;
            ShowMenuButton = true;
            MenuImageSource = "resource://Evlefen.Images.menu-white.svg";
            IsHeaderTextVisible = true;
            HeaderText = "Credits";
            HeaderTextColor = Color.White;
            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.home-white.svg";

            ClickMenu = new Command(referAFriendPageRef.ExecuteMenuClicked);
            ClickHome = new Command(referAFriendPageRef.ExecuteHomeClicked);
        }
        /// <summary>
        /// Does nothing but show an alert when there is no connection, so no progress indicator is
        /// shown and neither request is made.
        /// </summary>
        internal async Task GetContactInfo()
        {
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var contactResponse = await DependencyInjection.IocHelper.Resolve<BusinessObjects.IServiceModule>().GetContactInfo();
                if (contactResponse.StatusCode == HttpStatusCode.OK && contactResponse.Success)
                {
                    HtmlWebViewSource htmlSource = new HtmlWebViewSource();
                    // Every backslash is stripped before the text is rendered as HTML, so \"x\"
                    // becomes "x".
                    htmlSource.Html = contactResponse.Data.FriendBuy.Replace(@"\", "");
                    HtmlSource = htmlSource;
                }
                else
                {
                    // On failure the page is popped after the alert, yet GetCredits below still
                    // runs afterwards.
                    await referAFriendPageRef.DisplayAlert("", contactResponse.Data.Message, strings.OK);
                    await referAFriendPageRef.Navigation.PopAsync();
                }
                // Credits are loaded whether or not the contact request succeeded, and progress is
                // hidden only after they finish.
                await GetCredits();
                DependencyService.Get<IProgressService>().HideProgress();
            }
            else
            {
                await referAFriendPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }
        }
        /// <summary>
        /// Fetches credits for the CustomerID stored in settings and publishes them to
        /// UpcomingCreditList.
        /// </summary>
        private async Task GetCredits()
        {
            try
            {
                var serviceModule = DependencyInjection.IocHelper.Resolve<BusinessObjects.IServiceModule>();
                var customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                CreditsResponseModel responseResult = await serviceModule.GetCustomerCreditsForReferral(customerId);
                // Unlike GetContactInfo, only the status code is checked here, not a Success flag.
                if (responseResult.StatusCode == HttpStatusCode.OK )
                {
                    // A null or empty transaction list leaves ShowUpcomingList and
                    // UpcomingCreditList unchanged, with no alert.
                    if ((responseResult.Transactions != null && responseResult.Transactions.Count > 0))
                    {
                        ShowUpcomingList = true;
                        var UpcomingList = new ObservableCollection<Transaction>(responseResult.Transactions);
                        var ViewableList = UpcomingList.FirstOrDefault(x => x.ShowWillApplyLabel = true);
                        UpcomingCreditList = UpcomingList;
                    }
                   
                }
                else
                {
                    await referAFriendPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported to App Center with file and method tags and are not
                // rethrown, so the caller continues and hides progress.
                Dictionary<string, string> values = new Dictionary<string, string>
                {
                    {"Filename","ReferAFriendViewModel.cs" },
                    {"Where","GetCredits()" }
                };
                Crashes.TrackError(ex, values);
            }
        }
    }
}
