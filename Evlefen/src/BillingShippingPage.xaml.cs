/*
 * Code-behind for the billing and shipping page. The constructor builds a PayBillShipViewModel
 * from the page's navigation, the page itself and the caller's selection, and binds the page to
 * it. Tap handlers read the phone number, email address and chat URL from that view model to dial,
 * compose an email or open a chat page, or read a link from settings to open in a browser. Other
 * code can also switch a zip code entry's keyboard and close the state picker.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Svg.Forms;
using Evlefen.AnalyticsService;
using Evlefen.DependencyInjection;
using Evlefen.DependencyServices;
using Evlefen.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillingShippingPage : BaseContentPage
    {
        /// <summary>
        /// Created once in the constructor and also used as the BindingContext, so the bindings and
        /// the tap handlers share the same contact details.
        /// </summary>
        readonly PayBillShipViewModel payBillShipViewModel;

        public BillingShippingPage(string selection)
        {
            this.InitializeComponent();
            // InitializeComponent runs first so the named controls exist before the view model,
            // which receives this page, is built.
            this.payBillShipViewModel = new PayBillShipViewModel(this.Navigation, this, selection);
            this.BindingContext = this.payBillShipViewModel;
        }

        async void ContactSupportTapped(object sender, EventArgs args)
        {
            // The sender must be an SvgCachedImage whose ClassId is set, and the action is chosen
            // by an exact, case-sensitive match on that ClassId.
            SvgCachedImage image = (SvgCachedImage)sender;
            if (image.ClassId.Equals("BtnCall"))
            {
                IocHelper.Resolve<IAnalytics>().LogEvent("Contact Nutritionists Page", "Call Nutritionists Button", "User Actions/Clicks");
                // Any dialer exception is caught and ignored, so on a device without a phone the
                // tap does nothing.
                try
                {
                    PhoneDialer.Open(payBillShipViewModel.PhoneNumber);
                }
                catch (FeatureNotSupportedException)
                {
                }
                catch (Exception)
                {
                }
            }
            else if (image.ClassId.Equals("BtnEmail"))
            {
                IocHelper.Resolve<IAnalytics>().LogEvent("Contact Nutritionists Page", "Email Nutritionists Button", "User Actions/Clicks");
                try
                {
                    // EmailMessage.To takes a list, so the single address from the view model is
                    // wrapped in one; the subject and body start empty.
                    List<string> recipients = new List<string>();
                    recipients.Add(payBillShipViewModel.Email);
                    var message = new EmailMessage()
                    {
                        Subject = string.Empty,
                        Body = string.Empty,
                        To = recipients
                    };
                    await Email.ComposeAsync(message);
                }
                catch (FeatureNotSupportedException)
                {
                }
                catch (Exception)
                {
                }
            }
            else if (image.ClassId.Equals("BtnChat"))
            {
                IocHelper.Resolve<IAnalytics>().LogEvent("Contact Nutritionists Page", "Chat Nutritionist Button", "User Actions/Clicks");
                // On iOS the chat opens through the Safari view service; other platforms use the
                // Xamarin.Essentials browser.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    DependencyService.Get<ISafariVCService>().ShowSafariPage(payBillShipViewModel.ChatUrl);
                }
                else
                {
                    await Browser.OpenAsync(payBillShipViewModel.ChatUrl);
                }
            }
        }

        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // Connectivity is checked first; when offline, the LostInternet alert is shown and
            // settings are never read.
            var networkStatus = DependencyService.Get<INetworkService>().CheckInternetConnection();
            if (networkStatus)
            {
                const string key = "recoURL";
                // The link is stored under "recoURL", and an empty default sends a missing value
                // to the generic error alert.
                var baseUrl = DependencyService.Get<ISettingsService>().GetValueOrDefault(key, string.Empty);
                if (!string.IsNullOrEmpty(baseUrl))
                {
                    DependencyService.Get<ISafariVCService>().ShowSafariPage(baseUrl);
                }
                else
                {
                    DisplayAlert("", "Sorry, there was an error. Please try after sometime.", "OK");
                }
            }
            else
            {
                DisplayAlert("", strings.LostInternet, "OK");
            }
        }

        /// <summary>
        /// Any billingOrShipping value other than exactly "Shipping" targets the billing entry;
        /// showNumeric chooses Numeric, otherwise Default.
        /// </summary>
        internal void SetNumericKeyboardZipCode(bool showNumeric, string billingOrShipping)
        {
            if (showNumeric)
            {
                if (billingOrShipping.Equals("Shipping"))
                {
                    ShippingZipCodeEntry.Keyboard = Keyboard.Numeric;
                }
                else
                {
                    BillingZipCodeEntry.Keyboard = Keyboard.Numeric;
                }
            }
            else
            {
                if (billingOrShipping.Equals("Shipping"))
                {
                    ShippingZipCodeEntry.Keyboard = Keyboard.Default;
                }
                else
                {
                    BillingZipCodeEntry.Keyboard = Keyboard.Default;
                }
            }
        }

        protected override void OnAppearing()
        {
            // The status bar is set to white with the dark style before the base OnAppearing runs,
            // and then the screen view is tracked.
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
            IocHelper.Resolve<Evlefen.AnalyticsService.IAnalytics>().TrackScreen("Billing & Shipping Page");
        }

        public void HideStatePicker()
        {
            // Unfocus takes focus from the state picker, which closes it if it is open.
            StatePicker.Unfocus();
        }
    }
}
