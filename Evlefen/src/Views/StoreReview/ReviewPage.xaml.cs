/*
 * Code-behind for a review page: it binds a review view model to the page, pads the root layout
 * per platform, and restyles the status bar whenever the page appears. On iOS, safe-area insets
 * read from the settings service set the top and bottom padding when a bottom inset is stored.
 */
using System.Collections.Generic;
using Plugin.StoreReview;
using Evlefen.DependencyServices;
using Evlefen.Helpers;
using Evlefen.ViewModels.StoreReview;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.StoreReview
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReviewPage : BaseContentPage
    {

        public ReviewPage()
        {
            InitializeComponent();

            // The view model is given the page itself.
            BindingContext = new ReviewViewModel(this);

            if(Device.RuntimePlatform == "iOS")
            {
                var bottom = DependencyService.Get<ISettingsService>().GetValueOrDefault<double>("IPhoneXSafeBottom", 0d);
                var top = DependencyService.Get<ISettingsService>().GetValueOrDefault<double>("IPhoneXSafeTop", 0d);

                // A missing bottom inset defaults to 0 and falls back to uniform padding of 20,
                // even if a top inset exists; top 44 and bottom 34 give Thickness(20, 44, 20, 34).
                if(bottom > 0)
                {
                    ParentLayout.Padding = new Thickness(20, top, 20, bottom);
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

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, not once, so the white colour and dark style are
            // reapplied each time the page returns to view.
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["White"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
        }
    }
}
