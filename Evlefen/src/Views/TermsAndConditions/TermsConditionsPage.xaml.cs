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
            webview.HeightRequest = Config.ScreenHeight - 100;
        }

        protected override void OnAppearing()
        {
            var homePageColor = (Color)Application.Current.Resources["White"];
            DependencyService.Get<DependencyServices.IStatusBarColor>().ChangeColor(homePageColor.ToHex());
            DependencyService.Get<DependencyServices.IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
        }
    }
}
