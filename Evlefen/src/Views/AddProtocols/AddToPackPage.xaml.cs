/*
 * Builds its view model from navigation, the page and a choice string, pads the root layout for
 * iOS safe areas read from stored settings, and on each appearance sets a white, dark-style status
 * bar and reloads the remaining recommendations unless the view model blocks refresh.
 */
using Evlefen.DependencyServices;
using Evlefen.ViewModels.AddProtocols;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.AddProtocols
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddToPackPage : BaseContentPage
    {
        readonly AddToPackViewModel addToPackViewModel;
        public AddToPackPage(string choice)
        {
            InitializeComponent();
            addToPackViewModel = new AddToPackViewModel(Navigation, this, choice);
            BindingContext = addToPackViewModel;

            if (Device.RuntimePlatform == "iOS")
            {
                var iPhoneXSafeBottom = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
                var iPhoneXSafeTop = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 0.0);
                // Only a positive stored bottom inset applies both stored insets vertically,
                // keeping 20 on the sides; otherwise, and on other platforms, all sides get 20.
                if (iPhoneXSafeBottom > 0)
                {
                    ParentLayout.Padding = new Thickness(20, iPhoneXSafeTop, 20, iPhoneXSafeBottom);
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
        protected async override void OnAppearing()
        {
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();

            // When this flag is set, the current recommendations stay as they are and no fetch
            // runs.
            if (!addToPackViewModel.ShouldNotRefresh)
            {
                await addToPackViewModel.GetRemainingRecommendations();
            }
        }
    }
}
