/*
 * Hosts PaymentsViewModel and gives it two hooks into the view. ResetScroll jumps the main scroll
 * view to the top with no animation, and HideStatePicker unfocuses the state picker. Each
 * appearance sets the NavyBlue status bar with a light style.
 */
using System.Threading.Tasks;
using Evlefen.DependencyServices;
using Evlefen.ViewModels.Payment;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Payment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentsPage : BaseContentPage
    {
        public PaymentsPage()
        {
            InitializeComponent();
            // The view model loads the billing address itself when it is created.
            BindingContext = new PaymentsViewModel(this);
        }

        public async Task ResetScroll()
        {
            await MainScroll.ScrollToAsync(0, 0, false);
        }

        public void HideStatePicker()
        {
            StatePicker.Unfocus();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Light");
        }
    }
}
