/*
 * Builds the order-tracking page: it creates a TrackingViewModel from its navigation and itself
 * and binds to it, then sets a white status bar with dark style each time the page appears.
 */
using Evlefen.DependencyServices;
using Evlefen.ViewModels.TrackOrder;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.TrackOrder
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackingPage : BaseContentPage
    {
        private readonly TrackingViewModel trackingViewModel;

        public TrackingPage()
        {
            InitializeComponent();

            trackingViewModel = new TrackingViewModel(Navigation, this);

            BindingContext = trackingViewModel;
        }

        protected override void OnAppearing()
        {
            // This runs on every appearance, so the white bar and dark style are reapplied
            // whenever the page is shown again.
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");

            base.OnAppearing();
        }
    }
}
