/*
 * Page that builds and binds its own check-in graph view model, and sets a navy, light-styled
 * status bar whenever it appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Evlefen.ViewModels.CheckIns;
using Evlefen.CustomRenderers;
using Xamarin.Forms.Internals;

namespace Evlefen.Views.CheckInPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckinGraphPage : BaseContentPage
    {
        readonly CheckinGraphViewModel checkinGraphViewModel;


        public CheckinGraphPage()
        {
            InitializeComponent();
            // The view model receives this page's Navigation and the page itself.
            checkinGraphViewModel = new CheckinGraphViewModel(Navigation, this);

            this.BindingContext = checkinGraphViewModel;
        }

        protected override void OnAppearing()
        {
            // Reapplied on every appearance rather than once, so the status bar is restored after
            // other pages change it.
            DependencyService.Get<DependencyServices.IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<DependencyServices.IStatusBarColor>().SetStyle("Light");
            base.OnAppearing();
        }
    }

}
