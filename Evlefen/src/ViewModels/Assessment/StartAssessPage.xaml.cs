/*
 * Sets up a page whose view model is handed the page's navigation and the page itself, then pads
 * the outer layout using stored safe-area insets on iOS. Each time the page appears, it sets the
 * status bar to the app's white resource colour with dark text. The hardware back button returns
 * to the navigation root instead of the previous page.
 */
using System.Collections.Generic;
using Evlefen.DependencyServices;
using Evlefen.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.ViewModels.Assessment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartAssessPage : BaseContentPage
    {
        private readonly StartAssessViewModel _StartAssessViewModel;

        public StartAssessPage()
        {
            InitializeComponent();
            _StartAssessViewModel = new StartAssessViewModel(Navigation, this);
            BindingContext = _StartAssessViewModel;
           
            // Both stored insets default to 0, so missing settings fall through to the uniform 20
            // padding.
            if (Device.RuntimePlatform == "iOS")
            {
                // Setting the Bottom and Left & Right Padding for iPhone X and above.
                var bottom = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom",
                    0d);
                var top = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 0d);
                // Only the bottom inset decides; for example, bottom 34 and top 44 give left 20,
                // top 44, right 20, bottom 34.
                if (bottom > 0)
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
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color) Application.Current.Resources["White"]).ToHex());
            // accept status bar text color @param: Dark/light
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
        }
        
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // The pop is started without awaiting it, and returning true marks the back press as
            // handled.
            Navigation.PopToRootAsync();
            return true;
        }
    }
}
