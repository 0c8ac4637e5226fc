/*
 * Shows a web view that loads a supplement details page for the given key, with padding adjusted
 * on iOS from safe-area values read from settings. A tap handler pops the top modal page, and the
 * navigation handler intercepts one special address to push the assessment start page instead of
 * loading it.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.ComponentModel.Design;


namespace Evlefen.Views.PillDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PillDetailWeb : BaseContentPage
    {
        public PillDetailWeb(string ndcKey)
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.iOS)
            {
                ISettingsService settings = DependencyService.Get<ISettingsService>();
                // Both insets default to zero when unset, and a positive bottom inset is the only
                // test for using the saved values, so a nonzero top alone is ignored.
                double bottom = settings.GetValueOrDefault<double>("IPhoneXSafeBottom", default(double));
                double top = settings.GetValueOrDefault<double>("IPhoneXSafeTop", default(double));
                if (bottom > 0)
                {
                     ParentLayout.Padding = new Thickness(20, top, 20, bottom);
                }
                else
                {
                    ParentLayout.Padding = new Thickness(20);
                }
            }
            else{
                ParentLayout.Padding = new Thickness(20);
            }
            webview.HeightRequest = 600;
            webview.Source = "https://www.supplement-info.example/supplementdetails.cfm?ndckey=" + ndcKey + "&recommendation=1";
        }

        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // The returned task is not awaited, so the handler returns before the pop finishes.
            this.Navigation.PopModalAsync();
        }
        async void webview_Navigating(System.Object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            // The page signals a restart by navigating to this exact address; the app then opens
            // the assessment instead of loading it, and only an exact string match triggers it.
            if(e.Url.Equals("http://localhost/"))
            {
                e.Cancel = true;
                await this.Navigation.PushAsync(new ViewModels.Assessment.StartAssessPage());
            }
        }
    }
}
