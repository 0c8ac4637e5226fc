/*
 * Shows a page for a supplied reasons model, with a view model that receives the page's navigation
 * and the page itself as its binding context. On iOS the content is kept within the safe area.
 * Each appearance sets a white status bar with dark styling through a platform service, and the
 * back button closes the page as a modal.
 */
using System;
using Evlefen.BusinessObjects.Model.Cancellation;
using Evlefen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.CancellationPopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancellationReasonPopUp : ContentPage
    {
        #region variable Declaration 
        private readonly CancellationPopUpViewModel cancellationPopUpViewModel;
        #endregion

        #region Constructor
        public CancellationReasonPopUp(CancellationReasonsModel cancellationReasonsModel)
        {
            InitializeComponent();
            cancellationPopUpViewModel = new CancellationPopUpViewModel(Navigation, this, cancellationReasonsModel);
            this.BindingContext = cancellationPopUpViewModel;
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
        }
        #endregion

        #region UIFunctionality
        private void Back_Clicked(object sender, EventArgs e)
        {
            // The pop is not awaited, so the handler returns before the page has closed.
            Navigation.PopModalAsync();
        }

        protected override void OnAppearing()
        {
            // This runs on every appearance, so the status bar colour and style are restored when
            // the user returns from another page.
            DependencyService.Get<Evlefen.DependencyServices.IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<Evlefen.DependencyServices.IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
        }
        #endregion
    }
}
