/*
 * Code-behind for the payment-choice page. It creates its view model with the page itself, binds
 * to it, then sets the outer layout's padding: on iOS it uses stored safe-area insets when a
 * bottom inset was saved, otherwise 20 on every edge.
 */
using Evlefen.ViewModels.Checkout;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Checkout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChoosePaymentPage : BaseContentPage
    {
        ChoosePaymentViewModel choosePaymentViewModel;
        public ChoosePaymentPage()
        {
            InitializeComponent();

            choosePaymentViewModel = new ChoosePaymentViewModel(this);
            BindingContext = choosePaymentViewModel;

            if(Device.RuntimePlatform == Device.iOS)
            {
                double safeBottomPadding = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
                double safeTopPadding = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 0.0);

                // A missing setting reads as 0.0, so uniform padding is used. A positive bottom
                // inset, for example top 47 and bottom 34, gives Thickness(20, 47, 20, 34).
                if(safeBottomPadding > 0)
                {
                    ParentLayout.Padding = new Thickness(20, safeTopPadding, 20, safeBottomPadding);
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
        }
    }
}
