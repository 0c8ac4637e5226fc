/*
 * Hosts chat in a web view bound to a view model that receives the page itself; each time the page
 * appears, it restyles the status bar and then awaits the view model's contact info fetch.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Evlefen.DependencyServices;
using Evlefen.ViewModels.Chat;
using Evlefen.Views;
using Xamarin.Essentials;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatContainerPage : BaseContentPage
    {
        private ChatViewModel chatViewModel;

        public ChatContainerPage()
        {
            InitializeComponent();
            chatViewModel = new ChatViewModel(this);
            BindingContext = chatViewModel;
            // Leaves 50 units of height free, so an 800-unit screen gives a 750-unit web view.
            webview.HeightRequest = Config.ScreenHeight - 50;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FAEBD7");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");

            await chatViewModel.GetContactInfo();
        }
    }
}
