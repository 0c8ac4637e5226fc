/*
 * Binds the page to an AboutPageViewModel built from this page's navigation. The close tap awaits
 * ExecuteBack, and every appearance recolours the status bar with the Turmeric5 resource and dark
 * icons.
 */
using System;
using Evlefen.DependencyServices;
using Evlefen.ViewModels.Welcome;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Welcome
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : BaseContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
            BindingContext = new AboutPageViewModel(Navigation, this);
        }

        async void CloseTapped(object sender, EventArgs e)
        {
            await ExecuteBack();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Turmeric5 must be a Color in the application resources, or the lookup or cast
            // throws. ChangeColor takes a string, so the colour is passed as hex.
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["Turmeric5"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
        }
    }
}
