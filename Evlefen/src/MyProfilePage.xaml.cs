/*
 * Binds MyProfileViewModel to this page. On every appearance it colors the status bar with the
 * NavyBlue resource and light content, then awaits the contact info load.
 */
using Evlefen.DependencyServices;
using Evlefen.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfilePage : BaseContentPage
    {
        readonly MyProfileViewModel myProfileViewModel;

        public MyProfilePage()
        {
            InitializeComponent();
            myProfileViewModel = new MyProfileViewModel(Navigation, this);
            BindingContext = myProfileViewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // NavyBlue must be a Color in the application resources or the cast throws. ToHex
            // turns it into the string form that ChangeColor takes.
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Light");
            await myProfileViewModel.GetContactInfo();
        }
    }
}
