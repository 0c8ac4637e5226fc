/*
 * Shows a loading page for ten seconds, then pushes the recommendations page unless the user has
 * left first. Padding comes from saved iOS safe-area insets, and the status bar turns white with
 * dark content on each appearance.
 */
using System;
using System.Threading;
using Evlefen.DependencyServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Recommendations
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendationsLoader : BaseContentPage
    {
        /// <summary>
        /// Holds only the latest appearance's source; each timer checks the copy it captured, so
        /// cancelling this one affects only the newest timer.
        /// </summary>
        CancellationTokenSource timerCancellation;

        public RecommendationsLoader()
        {
            InitializeComponent();
            if (Device.RuntimePlatform == "iOS")
            {
                var IPhoneXBottomPadding = DependencyService.Get<ISettingsService>().GetValueOrDefault<double>("IPhoneXSafeBottom", 0);
                var IPhoneXTopPadding = DependencyService.Get<ISettingsService>().GetValueOrDefault<double>("IPhoneXSafeTop", 0);

                // A positive saved bottom inset selects the safe-area padding; with no saved value
                // both insets default to 0 and uniform 20 padding is used.
                if (IPhoneXBottomPadding > 0)
                {
                    ParentLayout.Padding = new Thickness(20, IPhoneXTopPadding, 20, IPhoneXBottomPadding);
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

        protected override void OnAppearing()
        {
            base.OnAppearing();

            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["White"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");

            // Each appearance starts its own timer; leaving the page cancels it.
            var cancellation = timerCancellation = new CancellationTokenSource();
            // Fires once on the UI thread; the push is not awaited.
            Device.StartTimer(new TimeSpan(0, 0, 10), () =>
            {
                if (!cancellation.IsCancellationRequested)
                    Navigation.PushAsync(new RecommendationPage());

                return false; // True = Repeat again, False = Stop the timer
            });

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Cancelling does not stop the timer; it still fires but skips the push.
            timerCancellation?.Cancel();
        }
    }
}
