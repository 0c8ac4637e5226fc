/*
 * Sets up the header bar for the push settings screen: a white "Settings" title, a left menu
 * button and a right home button. Both button commands forward straight to handlers on the page
 * instance passed to the constructor.
 */
using Evlefen.Views.PushNotifications;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace Evlefen.ViewModels.PushNotifications
{
    /// <summary>
    /// Push Settings ViewModel
    /// </summary>
    public class PushSettingsViewModel : BaseViewModel
    {
        private readonly PushSettingsPage pushSettingsPageRef;

        /// <summary>
        /// Push Settings ViewModel
        /// </summary>
        /// <param name="navigation"></param>
        /// <param name="page"></param>
        public PushSettingsViewModel(INavigation navigation, PushSettingsPage page)
        {
            this.pushSettingsPageRef = page;
            navigationRef = navigation;
            ShowMenuButton = true;
            // The page must be non-null, because its handler methods are bound here when the view
            // model is built.
            ClickMenu = new Command(pushSettingsPageRef.ExecuteMenuClicked);
           
            IsHeaderTextVisible = true;
            HeaderText = "Settings";
            HeaderTextColor = Color.White;
            
            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.home-white.svg";
            ClickHome = new Command(pushSettingsPageRef.ExecuteHomeClicked);
        }
    }
}
