/*
 * Code-behind for a page that binds a DeleteAccountViewModel built with a reference to the page.
 * It pads the root layout for iOS safe areas, sends the hardware back button to the view model,
 * and sets a white status bar with dark style whenever the page appears.
 */
using Evlefen.ViewModels.DeleteAccount;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.DeleteAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeleteAccountPage : BaseContentPage
    {
        DeleteAccountViewModel DeleteAccountViewModel;
        public DeleteAccountPage()
        {
            InitializeComponent();

            DeleteAccountViewModel = new DeleteAccountViewModel(this);
            BindingContext = DeleteAccountViewModel;

            if (Device.RuntimePlatform == Device.iOS)
            {
                var safeBottom = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
                var safeTop = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 0.0);

                // Both insets default to 0.0 when unset, and only a positive bottom inset selects
                // the safe-area padding. For example, bottom 34 and top 44 give Thickness(20, 44,
                // 20, 34).
                if (safeBottom > 0)
                {
                    ParentLayout.Padding = new Thickness(20, safeTop, 20, safeBottom);
                }
                else
                {
                    ParentLayout.Padding = new Thickness(20);
                }
            }
            else
            {
                ParentLayout.Padding = new Thickness(20);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            DeleteAccountViewModel.ExecuteBack();
            // Returning true marks the press as handled, so leaving the page is left to
            // ExecuteBack.
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This is set on every appearance rather than once, so the colours are applied again
            // whenever the page becomes visible.
            DependencyService.Get<DependencyServices.IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["White"]).ToHex());
            DependencyService.Get<DependencyServices.IStatusBarColor>().SetStyle("Dark");
        }
    }
}
