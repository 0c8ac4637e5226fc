/*
 * Sets up the page's view model, which receives the page itself and serves as its binding context.
 * On iOS it pads the root layout with stored safe-area insets. Each time the page appears it also
 * sets the status bar to white with a dark style.
 */
using Evlefen.DependencyServices;
using Evlefen.Helpers;
using Evlefen.ViewModels.Pause;
using Evlefen.Views.ViewComponents.AlertControl;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Pause
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DelayCancelSubscriptionPage : BaseContentPage
    {
        DelayCancelSubscriptionViewModel delayCancelSubscriptionViewModel;

        public DelayCancelSubscriptionPage()
        {
            InitializeComponent();

            delayCancelSubscriptionViewModel = new DelayCancelSubscriptionViewModel(this);
            BindingContext = delayCancelSubscriptionViewModel;



            if (Device.RuntimePlatform == "iOS")
            {
                double safeBottom = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
                double safeTop = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 0.0);
                // Padding changes only when a bottom inset was stored (the default is 0.0), so a
                // nonzero top inset alone leaves the layout's padding as it is.
                if (safeBottom > 0)
                {
                    this.ParentLayout.Padding = new Thickness(0,safeTop,0, safeBottom);


                }
            }


        }

        protected override void OnAppearing()
        {
            // This runs on every appearance, so returning to this page restores its status bar
            // look even if another page changed it.
            DependencyService.Get<IStatusBarColor>().ChangeColor("#ffffff");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
        }

    }
}
