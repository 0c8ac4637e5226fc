/*
 * Shows the customer's medications web page, sized to the screen, with a MedicationsViewModel as
 * binding context. Each time it appears, the status bar turns NavyBlue with a light style, and the
 * hardware back button goes home instead of popping the page.
 */
using Evlefen.DependencyServices;
using Evlefen.ViewModels.Medications;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Medications
{
    /// <summary>
    /// The customer's medications page on the web, at the "MedicationsUrl" stored at login.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicationsPage : BaseContentPage
    {
        private readonly MedicationsViewModel medicationsViewModel;

        public MedicationsPage()
        {
            InitializeComponent();
            medicationsViewModel = new MedicationsViewModel(this);
            BindingContext = medicationsViewModel;

            MedicationsWebView.Source = DependencyService.Get<ISettingsService>().GetValueOrDefault("MedicationsUrl", string.Empty);
            // Leaves 100 units below the web view; a screen height of 800 gives a request of 700.
            MedicationsWebView.HeightRequest = Config.ScreenHeight - 100;
        }

        protected override void OnAppearing()
        {
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Light");
            base.OnAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            ExecuteHomeClicked();
            // Returning true marks the back press as handled, so the platform does not pop or
            // close the page after ExecuteHomeClicked runs.
            return true;
        }
    }
}
