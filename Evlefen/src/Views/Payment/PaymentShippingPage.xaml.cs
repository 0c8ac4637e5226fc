/*
 * Builds the payment shipping page: the constructor pads the root layout, creates a view model
 * that receives this page and binds it, and each appearance restyles the status bar and reloads
 * billing and shipping details through that view model.
 */
using System;
using System.Collections.Generic;
using Evlefen.DependencyServices;
using Evlefen.Helpers;
using Evlefen.ViewModels.Payment;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Payment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentShippingPage : BaseContentPage
    {
        PaymentShippingViewModel PaymentShippingViewModel;

        public PaymentShippingPage()
        {
            InitializeComponent();
            if (Device.RuntimePlatform == "iOS")
            {
                var bottomPadding = DependencyService.Get<ISettingsService>().GetValueOrDefault<double>("IPhoneXSafeBottom", 0);
                var topPadding = DependencyService.Get<ISettingsService>().GetValueOrDefault<double>("IPhoneXSafeTop", 0);
                // Both insets default to 0 when not stored, so without a positive bottom inset the
                // page falls back to a uniform 20 padding. For example, top 44 and bottom 34 give
                // padding (20, 44, 20, 34).
                if (bottomPadding > 0)
                {
                    ParentLayout.Padding = new Thickness(20, topPadding, 20, bottomPadding);
                }
                else
                {
                    ParentLayout.Padding = new Thickness(20);
                }
            }
            else
            {
                ParentLayout.Padding = new Thickness(20);
            }
            PaymentShippingViewModel = new PaymentShippingViewModel(this);
            BindingContext = PaymentShippingViewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            // This runs on every appearance, so the details are fetched again each time the page
            // returns to view.
            await PaymentShippingViewModel.GetBillingShippingDeets();
        }
    }
}
