/*
 * Shows checkout in a web view whose start address is built from the customer ID and promo code
 * stored in the settings service. When the page navigates to the local host address, it opens the
 * terms page on top.
 */
using System;
using Evlefen.Views.Checkout;
using Evlefen.Views.TermsAndConditions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Checkout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckoutPage : BaseContentPage
    {
        public CheckoutPage()
        {
            InitializeComponent();

           // Both settings fall back to an empty string, so a missing customer ID still gives a
           // query with an empty cid value.
           var customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
           var promocode = DependencyService.Get<ISettingsService>().GetValueOrDefault("AppPromocode", string.Empty);

           // A blank or whitespace-only promo code leaves out the coupon parameter entirely.
           if (!string.IsNullOrWhiteSpace(promocode))
           {
               webview.Source = "https://www.vitashop.example/recommendations/placeOrder.cfm?cid=" + customerId + "&source=App&mcoupon=" + promocode;
           }
           else
           {
               webview.Source = "https://www.vitashop.example/recommendations/placeOrder.cfm?cid=" + customerId + "&source=App";
           }

            webview.Navigating += WebView_Navigating;
        }

        private async void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // An exact string match, so any added path or query skips the terms page; the web
            // view's own navigation is not cancelled.
            if (e.Url.Equals("http://localhost/"))
            {
                await Navigation.PushAsync(new TermsConditionsPage());
            }
        }

        private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            e.Url.StartsWith("https://www.vitashop.example/recommendations/nextorder_conformation_app.cfm");
        }

        private bool StartTimerAndTakeMeHome()
        {
            ExecuteHomeClicked();
            // When passed to Device.StartTimer, returning false makes the callback run only once.
            return false;
        }
    }
}
