/*
 * Adjusts the header's layout once it is built: tablets get a wider icon row, and iOS gets top
 * padding from a stored inset or a 20-unit fallback.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Svg.Forms;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderView : ContentView
    {
        public HeaderView()
        {
            InitializeComponent();
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                // The width is the screen width less 170, so a 1024-wide screen gives 854.
                headerIconLayout.WidthRequest = Config.ScreenWidth - 170;
            }
            if (Device.RuntimePlatform == Device.iOS)
            {
                // A missing value reads as 0, which selects the fallback below.
                var top = DependencyService.Get<ISettingsService>().GetValueOrDefault<double>("IPhoneXSafeTop", 0);
                if (top > 0)
                {
                    mainLayout.Padding = new Thickness(0, top, 0, 0);
                }
                else
                {
                    mainLayout.Padding = new Thickness(0, 20, 0, 0);
                }             
            }
            else
            {
                // This overwrites any padding set by the XAML.
                mainLayout.Padding = new Thickness(0);
            }
        }
    }
}
