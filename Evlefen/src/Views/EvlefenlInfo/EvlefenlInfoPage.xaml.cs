/*
 * Pads the page by platform and stored safe-area insets, binds it to a view model given the page
 * itself, and on each appearance awaits that model's pill data before setting a white, dark-styled
 * status bar.
 */
using Evlefen.DependencyServices;
using Evlefen.ViewModels.EvlefenlInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.EvlefenlInfo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EvlefenlInfoPage : BaseContentPage
    {
        EvlefenlInfoViewModel evlefenlInfoViewModel;

        public EvlefenlInfoPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == "iOS")
            {
                // Both insets are read from settings and default to 0.0 when unset.
                double bottomPadding = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
                double topPadding = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 0.0);

                // Only a positive bottom inset applies the stored values; e.g. bottom 34, top 44
                // gives Thickness(20, 44, 20, 34).
                if (bottomPadding > 0)
                {
                    ParentLayout.Padding = new Thickness(20, topPadding, 20, bottomPadding);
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

            this.evlefenlInfoViewModel = new EvlefenlInfoViewModel(this);
            BindingContext = this.evlefenlInfoViewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The status bar calls below run only after this await completes.
            await this.evlefenlInfoViewModel.GetPillData();

            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
        }
    }
}
