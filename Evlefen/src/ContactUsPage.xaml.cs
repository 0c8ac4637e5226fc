/*
 * Shows the contact page and opens the phone dialer, the email composer or a browser chat
 * depending on which icon is tapped. The constructor binds a ContactUsViewModel, which supplies
 * the phone number, email address and chat URL that the tap handler later reads. It also fills in
 * the version label and the customer-care hours label, and records a screen view. Each tap is
 * logged to analytics before its action runs.
 */
using System;
using System.Linq;
using FFImageLoading.Forms;
using Evlefen.DependencyInjection;
using Evlefen.AnalyticsService;
using Evlefen.Views;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using Evlefen.DependencyServices;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPage : BaseContentPage
    {
        /// <summary>
        /// Created once in the constructor and read again on every tap, so it must be set before
        /// any handler fires.
        /// </summary>
        private readonly ContactUsViewModel contactUsViewModel;
        public ContactUsPage()
        {
            InitializeComponent();

            contactUsViewModel = new ContactUsViewModel(Navigation, this);
            BindingContext = contactUsViewModel;

            // For example, version "2.3.0" with build "41" shows as "v2.3.0 (41)".
            lblVersion.Text = $"v{AppInfo.VersionString} ({AppInfo.BuildString})";

            IocHelper.Resolve<IAnalytics>().TrackScreen("Contact Nutritionists Page");

            // Only the text after the last comma is shown, so "A,B" displays "B"; the default has
            // no comma and is shown whole.
            string[] timings = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("CustomerCareTimings", "5:00 AM to 6:00 PM PST.").Split(',');
            CustomerCareTimingsLbl.Text = timings.Last();

        }

        async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // The handler expects to be attached only to SvgCachedImage controls whose ClassId is
            // set, since it casts the sender and calls Equals on ClassId.
            var currentControl = (FFImageLoading.Svg.Forms.SvgCachedImage)sender;

            // The three checks are independent ifs, and a ClassId matches at most one of them.
            if (currentControl.ClassId.Equals("BtnCall"))
            {
                IocHelper.Resolve<IAnalytics>().LogEvent("Contact Nutritionists Page", "Call Nutritionists Button", "User Actions/Clicks");

                try
                {
                    // An unsupported dialer is ignored silently, while any other error shows the
                    // sync-problem alert.
                    PhoneDialer.Open(contactUsViewModel.PhoneNumber);
                }
                catch (FeatureNotSupportedException)
                {
                    // Phone Dialer is not supported on this device.
                }
                catch (Exception)
                {
                    // Other error has occurred.
                    await DisplayAlert("", strings.ProblemInSync, strings.OK);
                }
            }
            if (currentControl.ClassId.Equals("BtnEmail"))
            {
                IocHelper.Resolve<IAnalytics>().LogEvent("Contact Nutritionists Page", "Email Nutritionists Button", "User Actions/Clicks");

                try
                {
                    List<string> toRecipients = new List<string>();
                    toRecipients.Add(contactUsViewModel.Email);

                    // Unlike call and chat, no email failure shows an alert to the user.
                    await Email.ComposeAsync(new EmailMessage
                    {
                        Subject = "",
                        Body = "",
                        To = toRecipients
                    });
                }
                catch (FeatureNotSupportedException)
                {
                    // Email is not supported on this device
                }
                catch (Exception)
                {
                    // An unexpected error occurred.
                }
            }
            if (currentControl.ClassId.Equals("BtnChat"))
            {
                IocHelper.Resolve<IAnalytics>().LogEvent("Contact Nutritionists Page", "Chat Nutritionist Button", "User Actions/Clicks");
                try
                {
                    await Browser.OpenAsync(contactUsViewModel.ChatUrl, BrowserLaunchMode.SystemPreferred);
                }
                catch (Exception)
                {
                    await DisplayAlert("", strings.ProblemInSync, strings.OK);
                }
            }
        }

        protected override void OnAppearing()
        {
            // The status bar is tinted with the NavyBlue resource and given light content before
            // the base page appears.
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)App.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Light");
            base.OnAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the default back navigation does not
            // run.
            base.ExecuteHomeClicked();
            return true;
        }
    }
}
