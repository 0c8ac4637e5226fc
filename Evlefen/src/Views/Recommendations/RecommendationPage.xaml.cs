/*
 * Binds the page to a view model that gets its navigation and the page itself, and sets item
 * templates for the upsell list and summary rows. On each appearance it checks the standing order,
 * then loads recommendations, then logs analytics.
 */
using System.Threading.Tasks;
using Evlefen.DependencyInjection;
using Evlefen.AnalyticsService;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Evlefen.ViewModels.Recommendations;

namespace Evlefen.Views.Recommendations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class RecommendationPage : BaseContentPage
    {
        #region Private Members

        RecommendationViewModel recommendationViewModel;

        #endregion

        public RecommendationPage()
        {
            InitializeComponent();

            recommendationViewModel = new RecommendationViewModel(Navigation, this);
            BindingContext = recommendationViewModel;
            // The best-selling products follow the recommendations, each card from CreateUpsellCard.
            UpsellList.ItemTemplate = new DataTemplate(CreateUpsellCard);
            // The order summary: one row per protocol, dimmed while it is out of the cart.
            BindableLayout.SetItemTemplate(SummaryList, new DataTemplate(new ProtocolRowTemplate { root = this }.CreateRow));
        }

        #region Internal Methods

        internal async Task ScrollToTop()
        { 
            // Animates back to the origin; the returned task completes once scrolling ends.
            await MainScrollView.ScrollToAsync(0, 0, true);
        }

        #endregion

        #region Protected Methods

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Awaited first, so recommendations load only after the standing-order check finishes.
            await recommendationViewModel.CheckCustomerStandingOrder();
            await recommendationViewModel.GetRecommendationsAsync();

            // Tracking runs only if both awaited calls complete without throwing.
            IocHelper.Resolve<IAnalytics>().TrackScreen("RECOMMENDATIONS");
            IocHelper.Resolve<IAnalytics>().TrackGoal("Recommendation Page", "RECOMMENDATIONS");
        }

        #endregion
    }
}
