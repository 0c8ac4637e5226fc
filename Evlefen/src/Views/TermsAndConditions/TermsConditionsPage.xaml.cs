/*
 * Shows terms and conditions in a web view sized from the screen height, binds a view model built
 * from the page's navigation, and restyles the status bar on appearing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Evlefen.Views.TermsAndConditions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsConditionsPage : BaseContentPage
    {
        readonly Evlefen.ViewModels.TermsConditionsViewModel _termsConditionsViewModel;
        public TermsConditionsPage()
        {
            InitializeComponent();
            _termsConditionsViewModel = new Evlefen.ViewModels.TermsConditionsViewModel(Navigation, this);
            BindingContext = _termsConditionsViewModel;
            webview.Source = "https://www.appvendor.example/TermsAndConditions.cfm";
            // Sizes the view 100 units shorter than Config.ScreenHeight, so a height of 800 gives
            // 700.
            webview.HeightRequest = Config.ScreenHeight - 100;
        }

        protected override void OnAppearing()
        {
            // Runs on each appearance, restoring a white bar with dark style after returning here.
            DependencyService.Get<DependencyServices.IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["White"]).ToHex());
            DependencyService.Get<DependencyServices.IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
        }
    }
}
