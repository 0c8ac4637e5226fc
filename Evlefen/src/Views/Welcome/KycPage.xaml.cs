/*
 * Sets up a page bound to a view model that is given the page's navigation and the page itself,
 * then pads its layout by platform. Each time the page appears, it sets a white status bar with
 * dark style and records screen and goal analytics events. The hardware back button goes to the
 * view model's NavigateBack.
 */
using Evlefen.AnalyticsService;
using Evlefen.DependencyInjection;
using Evlefen.DependencyServices;
using Evlefen.ViewModels;
using Evlefen.ViewModels.Assessment;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Welcome
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KycPage : BaseContentPage
    {
        readonly KycViewModel _KycViewModel;
        public KycPage()
        {
            InitializeComponent();
            _KycViewModel = new KycViewModel(Navigation, this);
            BindingContext = _KycViewModel;
            BG.BackgroundColor = new Color(0f, 0f, 0f, 0.5f);
            if (Device.RuntimePlatform == "iOS")
            {
                // On iOS, stored safe-area insets set the top and bottom padding only when a
                // positive bottom inset was saved; otherwise a uniform 20 is used, as on other
                // platforms.
                var Bottom = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
                var Top = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 0.0);
                if (Bottom > 0)
                {
                    ParentLayout.Padding = new Thickness(20, Top, 20, Bottom);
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

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            _KycViewModel.NavigateBack();
            // Returning true marks the press as handled, so Xamarin.Forms does not pop the page
            // itself.
            return true;
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Xamarin.Forms.Application.Current.Resources["White"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            IocHelper.Resolve<IAnalytics>().TrackScreen("advisor/NAME");
            IocHelper.Resolve<IAnalytics>().TrackGoal("Start Assessment", "advisor/NAME");
        }
    }
}
