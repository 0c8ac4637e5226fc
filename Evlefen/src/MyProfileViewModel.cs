/*
 * Backs a profile page: the header flags and logo are bindable properties, and the back command
 * pops the navigation stack. GetContactInfo checks connectivity and shows a progress indicator
 * while it awaits the service module's contact-info call. When the status is OK and the response
 * reports success, it puts the response's PromotionVideo value into HtmlSource. Any other response
 * shows the server's message and pops the page; with no connection it shows only an alert.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.DependencyInjection;
using Xamarin.Forms;

namespace Evlefen
{
    public class MyProfileViewModel : BaseViewModel
    {
        /// <summary>
        /// Page used to show alerts and to pop itself when contact info cannot be loaded.
        /// </summary>
        MyProfilePage myProfilePageRef;
        /// <summary>
        /// The back button starts visible and the header starts with a default image file name.
        /// </summary>
        bool _ShowBackButton = true;
        string _HeaderLogoSource = "HeaderEvlefen.png";
        bool _ShowDummyBackButton;
        bool _ShowRefreshBtn;
        Command ClickBackCommand;
        Command ClickRefreshCommand;
        public MyProfileViewModel(INavigation navigation, MyProfilePage myProfilePage)
        {
            myProfilePageRef = myProfilePage;
            navigationRef = navigation;
        }

        public bool ShowDummyBackButton
        {
            get
            {
                return _ShowDummyBackButton;
            }
            set
            {
                SetProperty(ref _ShowDummyBackButton, value);
            }
        }

        public bool ShowBackButton
        {
            get
            {
                return _ShowBackButton;
            }
            set
            {
                SetProperty(ref _ShowBackButton, value);
            }
        }

        public string HeaderLogoSource
        {
            get
            {
                return _HeaderLogoSource;
            }
            set
            {
                SetProperty(ref _HeaderLogoSource, value);
            }
        }

        public bool ShowRefreshBtn
        {
            get
            {
                return _ShowRefreshBtn;
            }
            set
            {
                SetProperty(ref _ShowRefreshBtn, value);
            }
        }

        /// <summary>
        /// Created on first read and cached, so bindings keep getting the same Command instance.
        /// </summary>
        public Command ClickBack =>
             ClickBackCommand ?? (ClickBackCommand = new Command(ExecuteBack));

        public Command ClickRefresh =>
            ClickRefreshCommand ?? (ClickRefreshCommand = new Command(ExecuteRefresh));

        void ExecuteRefresh()
        {

        }

        void ExecuteBack()
        {
            // Pops through the INavigation passed to the constructor, whereas a failed
            // GetContactInfo pops through the page's own Navigation.
            navigationRef.PopAsync();
        }

        string _HtmlSource;
        public string HtmlSource
        {
            get { return _HtmlSource; }
            set { SetProperty(ref _HtmlSource, value); }
        }

        /// <summary>
        /// There is no catch here, so an exception from the service call propagates to the awaiting
        /// caller.
        /// </summary>
        internal async Task GetContactInfo()
        {
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var serviceModule = IocHelper.Resolve<IServiceModule>();
                var response = await serviceModule.GetContactInfo();

                // Both checks must pass: an OK status whose body reports failure takes the else
                // branch.
                if (response.StatusCode == HttpStatusCode.OK && response.Success)
                {
                    DependencyService.Get<IProgressService>().HideProgress();

                    HtmlSource = response.Data.PromotionVideo;
                }
                else
                {
                    DependencyService.Get<IProgressService>().HideProgress();
                    // Reads response.Data.Message, so a failed response is expected to carry Data;
                    // once the alert is dismissed the page is removed from the stack.
                    await myProfilePageRef.DisplayAlert("", response.Data.Message, strings.OK);
                    await myProfilePageRef.Navigation.PopAsync();
                }
            }
            else
            {
                await myProfilePageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }
        }
    }
}
