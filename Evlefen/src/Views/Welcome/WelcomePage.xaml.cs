/*
 * Builds a welcome page whose view model gets the page's navigation and the page itself, and dims
 * the background element to half-transparent black. Each time the page appears, it sets padding
 * from the platform and stored safe-area insets, gives the offer layout negative margins equal to
 * that padding, and sets the status bar colour and style.
 */
using Evlefen.DependencyServices;
using Evlefen.ViewModels.Welcome;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Welcome
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : BaseContentPage
    {
        private readonly WelcomeViewModel welcomeViewModel;
        public WelcomePage()
        {
            InitializeComponent();
            welcomeViewModel = new WelcomeViewModel(Navigation, this);
            BindingContext = welcomeViewModel;
            BG.BackgroundColor = Color.FromRgba(0, 0, 0, 0.5);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Device.RuntimePlatform == Device.iOS)
            {
                // When no value is stored, the top inset defaults to 44 and the bottom inset to 0.
                var safeTop = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 44.0);
                var safeBottom = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
                // A stored top inset of zero or less falls back to 20 on top and nothing at the
                // bottom.
                if (safeTop > 0)
                {
                    ParentLayout.Padding = new Thickness(40, safeTop, 40, safeBottom);
                }
                else 
                {
                    ParentLayout.Padding = new Thickness(40, 20, 40, 0);
                }
                OfferLayout.Margin = new Thickness(-40, 0, -40, 0);
            }
            else {
                ParentLayout.Padding = new Thickness(30, 44, 30, 0);
                // The negative margins match the padding, including the 44 on top.
                OfferLayout.Margin = new Thickness(-30, -44, -30, 0);
            }
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["Turmeric5"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the page is not popped.
            return true;
        }
    }
}
