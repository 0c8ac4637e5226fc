/*
 * Code-behind for the login screen. The constructor binds a view model built with this page's
 * Navigation and the page itself, pads the layout and shows the version and build. Button handlers
 * log analytics events first. Forgot-password asks for an email in a native text prompt and passes
 * it on. Create-account opens a web page once a connection check passes. A tap runs the view
 * model's login.
 */
using System;
using System.Collections.Generic;
using Evlefen.AnalyticsService;
using Evlefen.DependencyInjection;
using Evlefen.DependencyServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Evlefen.Views;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage
    {
        private readonly LoginPageViewModel loginPageViewModel;

        public LoginPage()
        {
            InitializeComponent();
            loginPageViewModel = new LoginPageViewModel(Navigation, this);
            // Set after the view model exists so the XAML bindings resolve against it.
            BindingContext = loginPageViewModel;

            if (Device.RuntimePlatform == "iOS")
            {
                double bottomPadding = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
                double topPadding = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 0.0);
                // A positive stored bottom inset means safe-area values were saved. For example,
                // top 44 and bottom 34 give padding (20, 44, 20, 34). Missing settings default to
                // 0.0 and fall back to a uniform 20.
                if (bottomPadding > 0)
                    ParentLayout.Padding = new Thickness(20, topPadding, 20, bottomPadding);
                else
                    ParentLayout.Padding = new Thickness(20);
            }
            else
            {
                ParentLayout.Padding = new Thickness(20);
            }
            lblVersion.Text = "v" + AppInfo.VersionString + " (" + AppInfo.BuildString + ")";
            IocHelper.Resolve<IAnalytics>().TrackScreen("Login Page");
        }

        internal void ClickedForgotPassword(object sender, EventArgs e)
        {
            IocHelper.Resolve<IAnalytics>().LogEvent("Login Page", "Forgot Password Button", "User Actions/Clicks");
            DependencyService.Get<IAlertViewInput>().ShowTextFieldAlert("Enter your email address here", "", "Cancel", "OK", 1, async (isOkClicked, editTextValue) =>
            {
                // Only OK forwards the text, unchecked, to the view model; Cancel does nothing.
                if (isOkClicked)
                {
                    await loginPageViewModel.ExecuteForgotPassword(editTextValue);
                }
            });
        }

        private async void ClickedCreateAcc(object sender, EventArgs e)
        {
            IocHelper.Resolve<IAnalytics>().LogEvent("Login Page", "Create Account Button", "User Actions/Clicks");
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                // iOS shows the page in-app through a platform service; other platforms hand the
                // link to the system launcher.
                if (Device.RuntimePlatform == "iOS")
                {
                    DependencyService.Get<ISafariVCService>().ShowSafariPage("https://www.supplement-shop.example/advisor/");
                }
                else
                {
                    await Xamarin.Essentials.Launcher.OpenAsync(new Uri("https://www.supplement-shop.example/advisor/"));
                }
            }
            else
            {
                await DisplayAlert("", strings.LostInternet, strings.OK);
            }
        }

        private async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            await loginPageViewModel.ExecuteLoginCommand();

        }

        internal void FocusPassword()
        {
            PassEntry.Focus();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the status bar is reset after other pages change it;
            // the cast fails if "White" is missing or not a Color.
            DependencyService.Get<Evlefen.DependencyServices.IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["White"]).ToHex());
            DependencyService.Get<Evlefen.DependencyServices.IStatusBarColor>().SetStyle("Dark");
        }
    }
}
