/*
 * Builds the check-in page around a view model created with this page's navigation, the page
 * itself and the check-in type, and binds to it. On iOS it pads the bottom by a stored safe-area
 * offset. Each time the page appears it recolours the status bar, and the hardware back button
 * goes to the home action instead of popping.
 */
using Evlefen.DependencyServices;
using Evlefen.ViewModels.CheckIns;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.CheckInPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckInPageV2 : BaseContentPage
    {
        private readonly CheckInV2ViewModel checkInV2ViewModel;

        public CheckInPageV2(string checkinType)
        {
            InitializeComponent();
            checkInV2ViewModel = new CheckInV2ViewModel(Navigation, this, checkinType);
            BindingContext = checkInV2ViewModel;

            if (Device.RuntimePlatform == Device.iOS)
            {
                // A missing setting yields 0.0, so padding is added only when a positive offset
                // was stored.
                double offset = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
                if (offset > 0)
                {
                    ParentLayout.Padding = new Thickness(0, 0, 0, offset);
                }
            }
        }

        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection keeps tapped rows from staying highlighted.
            QuestionsListView.SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            // The "NavyBlue" resource must exist and hold a Color, or the cast throws.
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Light");
            base.OnAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            ExecuteHomeClicked();
            // Returning true marks the press handled, so Forms skips its default back navigation.
            return true;
        }
    }
}
