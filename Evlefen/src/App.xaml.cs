/*
 * Sets up the app at start. It registers the service module and analytics as singletons, stores
 * the scaled screen size in Config and then picks the first page.
 */
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects;
using Evlefen.DependencyInjection;
using Evlefen.Views.MasterDetail;
using Evlefen.Views.Welcome;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            IocHelper.Register(services => services
                .AddSingleton<IServiceModule, ServiceModule>()
                .AddSingleton<IAnalytics, AnalyticsService.AnalyticsService>());

            Config.ScreenHeight = Device.Info.ScaledScreenSize.Height;
            Config.ScreenWidth = Device.Info.ScaledScreenSize.Width;

            var settings = DependencyService.Get<ISettingsService>();
            // Counts as signed in only with a non-empty stored CustomerID and accepted terms.
            // Otherwise the welcome page opens inside a navigation page.
            bool signedIn = !string.IsNullOrEmpty(settings.GetValueOrDefault("CustomerID", string.Empty))
                && settings.GetValueOrDefault("IsTermsAndConditionAccepted", false);
            MainPage = signedIn ? new MenuPage() : new NavigationPage(new WelcomePage());
        }
    }
}
