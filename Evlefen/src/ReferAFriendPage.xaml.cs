/*
 * Shows the refer-a-friend screen, bound to a ReferAFriendViewModel that is given the page's
 * navigation and the page itself. Each time the page appears it sets a navy status bar with light
 * text, then awaits the view model's contact lookup.
 */
using Evlefen.DependencyServices;
using Evlefen.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReferAFriendPage : BaseContentPage
    {
        readonly ReferAFriendViewModel referAFriendViewModel;

        public ReferAFriendPage()
        {
            InitializeComponent();
            referAFriendViewModel = new ReferAFriendViewModel(Navigation, this);
            BindingContext = referAFriendViewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Light");
            await referAFriendViewModel.GetContactInfo();
        }
    }
}
