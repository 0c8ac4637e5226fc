/*
 * A page for changing a password: it creates its view model with its own Navigation and itself,
 * binds to it, tints the status bar on each appearance, and sends the hardware back button to
 * ExecuteHomeClicked.
 */
using Evlefen.ViewModels.ChangePassword;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Evlefen.DependencyServices;

namespace Evlefen.Views.ChangePassword
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : BaseContentPage
    {
        private readonly ChangePasswordViewModel changePasswordViewModel;

        public ChangePasswordPage()
        {
            InitializeComponent();
            changePasswordViewModel = new ViewModels.ChangePassword.ChangePasswordViewModel(Navigation, this);
            BindingContext = changePasswordViewModel;
        }

        protected override void OnAppearing()
        {
            // The "NavyBlue" resource must hold a Color or this cast throws; the service takes a
            // hex string.
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Light");
            base.OnAppearing();
        }

        protected override bool OnBackButtonPressed()
        {
            ExecuteHomeClicked();
            // Returning true marks the press handled, so the default page pop does not also run.
            return true;
        }
    }
}
