/*
 * Binds MyAccountViewModel to this page. On every appearance it turns the status bar white with
 * dark content, then awaits the view model's billing and shipping load.
 */
using Evlefen.DependencyServices;
using Evlefen.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAccountPage : BaseContentPage
    {
        readonly MyAccountViewModel myAccountViewModel;

        public MyAccountPage()
        {
            InitializeComponent();
            // The view model is created after InitializeComponent and receives both the Navigation
            // stack and this page.
            myAccountViewModel = new MyAccountViewModel(Navigation, this);
            BindingContext = myAccountViewModel;
        }

        /// <summary>
        /// White status bar with dark content, as on the account's pages.
        /// </summary>
        public void ChangeStatusBarToWhite()
        {
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            ChangeStatusBarToWhite();
            // Runs on every appearance, not only the first, and only after the status bar has been
            // changed.
            await myAccountViewModel.GetBillingShippingDeets();
        }
    }
}
