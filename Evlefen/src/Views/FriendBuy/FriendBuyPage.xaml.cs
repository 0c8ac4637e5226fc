/*
 * Shows caller-supplied web content in a page bound to its own view model, and sets a navy,
 * light-styled status bar each time the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Evlefen.ViewModels;

namespace Evlefen.Views.FriendBuy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FriendBuyPage : BaseContentPage
    {
        readonly Evlefen.ViewModels.FriendBuy.FriendBuyViewModel friendBuyViewModel;
        public FriendBuyPage(WebViewSource HtmlData)
        {
            InitializeComponent();

            friendBuyViewModel = new Evlefen.ViewModels.FriendBuy.FriendBuyViewModel(this.Navigation, this);
            BindingContext = friendBuyViewModel;

            FBWebView.Source = HtmlData;
            // Example: a configured screen height of 800 gives a 700-unit web view.
            FBWebView.HeightRequest = (Config.ScreenHeight - 100);
        }
        protected override void OnAppearing()
        {
            // The "NavyBlue" app resource must exist, or the lookup throws.
            DependencyService.Get<DependencyServices.IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<DependencyServices.IStatusBarColor>().SetStyle("Light");

            base.OnAppearing();
        }
    }
}
