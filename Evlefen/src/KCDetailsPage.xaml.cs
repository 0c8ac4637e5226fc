/*
 * Shows a selected Protocol in a page without a navigation bar, bound to a KCDetailsViewModel, and
 * logs a screen view when built. Each time the page appears, it sets a white, dark-styled status
 * bar.
 */
using Evlefen.AnalyticsService;
using Evlefen.DependencyInjection;
using Evlefen.BusinessObjects.Model;
using Evlefen.DependencyServices;
using Xamarin.Forms;

namespace Evlefen
{
    public partial class KCDetailsPage : Views.BaseContentPage
    {
        KCDetailsViewModel kCDetailsViewModel;

        public KCDetailsPage(Protocol selectedItem, string fromPage = null)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            kCDetailsViewModel = new KCDetailsViewModel(Navigation, this, selectedItem, fromPage);
            BindingContext = kCDetailsViewModel;
            IocHelper.Resolve<IAnalytics>().TrackScreen("Supplement Details Page");
        }

        protected override void OnAppearing()
        {
            // This runs on every appearance rather than once in the constructor, so the status bar
            // is set again after returning from another page.
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
        }

    }
}
