/*
 * Drives the home screen by binding a view model to the page, recording a screen view, and sending
 * taps on icons and images to other pages according to each control's ClassId. Icon taps replace
 * the master-detail shell's Detail with a new NavigationPage, while image taps push onto this
 * page's own navigation stack. Several image buttons open a page only when the "DataLoaded"
 * setting is true and otherwise ask the view model to refresh. Each appearance refreshes the view
 * model and restyles the status bar, and the back button must be pressed twice within five seconds
 * to leave.
 */
using System;
using Xamarin.Forms;
using Evlefen.AnalyticsService;
using Evlefen.DependencyInjection;
using Evlefen.DependencyServices;
using Evlefen.Helpers;
using Evlefen.Views;
using Evlefen.Views.Brochure;
using Plugin.StoreReview;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using Evlefen.Views.CheckInPages;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingPage : Views.BaseContentPage
    {
        /// <summary>
        /// Built in the constructor from this page's Navigation and the page itself; the tap
        /// handlers and OnAppearing call Refresh and HandleLogoutAction on it.
        /// </summary>
        public readonly LandingPageViewModel landingPageViewModel;
		/// <summary>
		/// Milliseconds, from UtcNow ticks, of the last back press that showed the exit toast; it
		/// starts at 0, so the first press always shows the toast.
		/// </summary>
		private long lastPress;

		public LandingPage()
        {
            InitializeComponent();

            IocHelper.Resolve<IAnalytics>().TrackScreen("Home Page");

            landingPageViewModel = new LandingPageViewModel(Navigation,this);

            BindingContext = landingPageViewModel;
        }

        private async void LandingIconsTap(object sender, EventArgs e)
        {
            // The cast expects a CustomRoundedLayout sender; a ClassId matching no branch does
            // nothing.
            var tappedLayout = (CustomRoundedLayout)sender;

            if (tappedLayout.ClassId.Equals("Orders"))
            {
                // Assigning Detail drops the previous detail's navigation history; the `as` cast
                // yields null, and this line throws, if MainPage is not a MasterDetailPage.
                Page page = (Page)Activator.CreateInstance(typeof(MyProgramPage));
                (Application.Current.MainPage as MasterDetailPage).Detail = new NavigationPage(page);
            }
            else if (tappedLayout.ClassId.Equals("Account"))
            {
                OpenAccountSection();
            }
            else if (tappedLayout.ClassId.Equals("CheckIns"))
            {
                // The string "2" is passed as the only constructor argument, so CheckInPageV2
                // needs a constructor taking one string.
                Page page = (Page)Activator.CreateInstance(typeof(CheckInPageV2), args: "2");
                (Application.Current.MainPage as MasterDetailPage).Detail = new NavigationPage(page);
            }
            else if(tappedLayout.ClassId.Equals("ContactUs"))
            {
                Page page = (Page)Activator.CreateInstance(typeof(ContactUsPage));
                (Application.Current.MainPage as MasterDetailPage).Detail = new NavigationPage(page);
            }
            else if(tappedLayout.ClassId.Equals("MyBrochure"))
            {
                // On Android the brochure opens in the system browser at the "BrochureUrl" setting
                // or the built-in default; other platforms show BrochurePage in the Detail.
                if (Device.RuntimePlatform.Equals("Android"))
                {
					await Browser.OpenAsync(DependencyService.Get<ISettingsService>().GetValueOrDefault("BrochureUrl", "https://www.supplementstore.example"), BrowserLaunchMode.SystemPreferred);
				}
				else
				{
					Page page = (Page)Activator.CreateInstance(typeof(BrochurePage));
					(Application.Current.MainPage as MasterDetailPage).Detail = new NavigationPage(page);
				}
            }
        }

		private async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
		{
			var tappedImage = (Image)sender;

			if (tappedImage.ClassId.Equals("BtnMyProgram"))
			{
				IocHelper.Resolve<IAnalytics>().LogEvent("Home Page", "My Program Button", "User Actions/Clicks");

				// "DataLoaded" reads as false when unset, so before any load the tap only
				// refreshes and the user must tap again to navigate.
				if (DependencyService.Get<ISettingsService>().GetValueOrDefault("DataLoaded", false))
				{
					await Navigation.PushAsync(new 	MyProgramPage());
				}
				else
				{
					await landingPageViewModel.Refresh();
				}
			}
			else if (tappedImage.ClassId.Equals("BtnMyProfile"))
			{
				IocHelper.Resolve<IAnalytics>().LogEvent("Home Page", "My Profile Button", "User Actions/Clicks");

				if (DependencyService.Get<ISettingsService>().GetValueOrDefault("DataLoaded", false))
				{
					await Navigation.PushAsync(new MyProfileTabPage());
				}
				else
				{
					await landingPageViewModel.Refresh();
				}
			}
			else if (tappedImage.ClassId.Equals("BtnReminders"))
			{
				IocHelper.Resolve<IAnalytics>().LogEvent("Home Page", "My Reminders Button", "User Actions/Clicks");

				if (DependencyService.Get<ISettingsService>().GetValueOrDefault("DataLoaded", false))
				{
					await Navigation.PushAsync(new NotificationPage());
				}
				else
				{
					await landingPageViewModel.Refresh();
				}
			}
			else if (tappedImage.ClassId.Equals("BtnReferAFriend"))
			{
				IocHelper.Resolve<IAnalytics>().LogEvent("Home Page", "Take Assessment Button", "User Actions/Clicks");

				// Without a connection an alert is shown; with one, iOS uses ISafariVCService and
				// other platforms hand the URI to the OS.
				if (DependencyService.Get<INetworkService>().CheckInternetConnection())
				{
					if (Device.RuntimePlatform=="iOS")
					{
						DependencyService.Get<ISafariVCService>().ShowSafariPage("https://www.supplementstore.example/advisor/");
					}
					else
					{
						Device.OpenUri(new Uri("https://www.supplementstore.example/advisor/"));
					}
				}
				else
				{
					await DisplayAlert("", strings.LostInternet, strings.OK);
				}
			}
			else if (tappedImage.ClassId.Equals("BtnContact"))
			{
				IocHelper.Resolve<IAnalytics>().LogEvent("Home Page", "Contact Nutritionist Button", "User Actions/Clicks");

				// With data already loaded this button only logs the event.
				if (!DependencyService.Get<ISettingsService>().GetValueOrDefault("DataLoaded", false))
				{
					await landingPageViewModel.Refresh();
				}
			}
			else if (tappedImage.ClassId.Equals("BtnLogout"))
			{
				await landingPageViewModel.HandleLogoutAction();
			}
			else if (tappedImage.ClassId.Equals("BtnGet20"))
			{
				IocHelper.Resolve<IAnalytics>().LogEvent("Home Page", "Referral Button", "User Actions/Clicks");

				await Navigation.PushAsync(new ReferAFriendPage());
			}
			else if (tappedImage.ClassId.Equals("BtnPlayVideo"))
			{
				IocHelper.Resolve<IAnalytics>().LogEvent("Home Page", "Watch Video Button", "User Actions/Clicks");

				await Navigation.PushAsync(new MyProfilePage());
			}
			else if (tappedImage.ClassId.Equals("BtnCheckIn"))
			{
				IocHelper.Resolve<IAnalytics>().LogEvent("Home Page", "CheckIn Button", "User Actions/Clicks");

				await Navigation.PushAsync(new CheckInPage());
			}
		}

		/// <summary>
		/// Refresh is awaited first, so the status bar changes and base.OnAppearing run only after
		/// it completes.
		/// </summary>
		protected override async void OnAppearing()
		{
			await landingPageViewModel.Refresh();
			DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
			DependencyService.Get<IStatusBarColor>().SetStyle("Light");

			base.OnAppearing();
		}

		protected override bool OnBackButtonPressed()
		{
			// Example: lastPress 0, press at 10,000 ms, 10,000 > 5000, so a toast shows, lastPress
			// becomes 10,000 and true keeps the page; a press at 12,000 gives 2000, so base
			// handling goes back; a press at 16,000 instead would toast again.
			long currentTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
			if (currentTime - lastPress > 5000)
			{
				DependencyService.Get<IToastService>().ShowToast("Press back again to exit");
				lastPress = currentTime;
				return true;
			}
			else
			{
				return base.OnBackButtonPressed();
			}
		}
	}
}
