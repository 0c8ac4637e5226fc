/*
 * Shows a brochure web page whose address comes from settings, binds the page to a view model
 * built with the page, and restyles the status bar each time it appears.
 */
using System.Collections.Generic;
using Evlefen.DependencyServices;
using Evlefen.ViewModels.Brochure;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Brochure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BrochurePage : BaseContentPage
    {
        private readonly BrochureViewModel brochureViewModel;

        public BrochurePage()
        {
            InitializeComponent();
            brochureViewModel = new BrochureViewModel(this);
            BindingContext = brochureViewModel;

            // Falls back to the built-in address when the setting is missing.
            BrochureWebView.Source = DependencyService.Get<ISettingsService>().GetValueOrDefault("BrochureUrl", "https://www.brochure.example");
            BrochureWebView.HeightRequest = Config.ScreenHeight - 100;
        }

        protected override void OnAppearing()
        {
            DependencyService.Get<IStatusBarColor>().ChangeColor("#ffffff");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            ExecuteHomeClicked();
            // Returning true marks the back press as handled, so Xamarin.Forms skips its default
            // back navigation.
            return true;
        }
    }
}
