/*
 * Base page that hides the navigation bar, turns off the iOS safe area and offers helpers acting
 * on the app's root MasterDetailPage: going back, opening the menu, expanding accounts, resetting
 * the detail to the landing page and toggling menu swipe. All helpers except ExecuteBack cast
 * Application.Current.MainPage with 'as', so a different root page gives null and a
 * NullReferenceException.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Application = Xamarin.Forms.Application;
using NavigationPage = Xamarin.Forms.NavigationPage;
using MasterDetailPage = Xamarin.Forms.MasterDetailPage;
using Page = Xamarin.Forms.Page;

using Evlefen.Views.MasterDetail;

namespace Evlefen.Views
{
    public class BaseContentPage : ContentPage
    {
        public BaseContentPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            On<iOS>().SetUseSafeArea(false);
        }

        public async Task ExecuteBack()
        {
            await Navigation.PopAsync();
        }

        public void ExecuteMenuClicked()
        {
            var MainDetail = Application.Current.MainPage as MasterDetailPage;
            MainDetail.IsPresented = true;
        }

        public void OpenAccountSection()
        {
            ((MenuPageMaster)(Application.Current.MainPage as MasterDetailPage).Master).MenuViewModel.ExpandAccounts();
            // Accounts are expanded before the menu opens, so it slides in already showing them.
            ExecuteMenuClicked();
        }


        public void ExecuteHomeClicked()
        {

            Page contentPage = new LandingPage();

            var master = Application.Current.MainPage as MasterDetailPage;
            // A new NavigationPage drops the old detail's back stack, making the landing page its
            // root.
            master.Detail = new NavigationPage(contentPage);

        }

        public void DisableMenuSwipe(bool Disable) 
        { 
            var masterDetail = Application.Current.MainPage as MasterDetailPage;

            // Disable true turns off swipe-to-open for the menu; false turns it back on.
            if (Disable)
            {
                masterDetail.IsGestureEnabled = false;
            }
            else
            {
                masterDetail.IsGestureEnabled = true;                
            }     

        }
    }
}
