/*
 * Binds the push-settings screen to a view model built with this page's navigation and re-tints
 * the platform status bar every time the page appears.
 */
using Evlefen.DependencyServices;
using Evlefen.ViewModels.PushNotifications;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.PushNotifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushSettingsPage : BaseContentPage
    {
        private readonly PushSettingsViewModel _pushSettingsViewModel;
        public PushSettingsPage()
        {
            InitializeComponent();
            _pushSettingsViewModel = new PushSettingsViewModel(Navigation, this);
            BindingContext = _pushSettingsViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The "NavyBlue" app resource must exist and be a Color, or this cast throws; it is
            // passed on as a hex string.
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Light");
        }
    }
}
