/*
 * Sets up the header of a check-in graph screen, with a white back arrow, a menu icon and a white
 * "Check-ins" title; the back command pops the current page off the navigation stack.
 */
using Xamarin.Forms;
using Evlefen.Views.CheckInPages;

namespace Evlefen.ViewModels.CheckIns
{
    public class CheckinGraphViewModel : BaseViewModel
    {
        readonly CheckinGraphPage checkinGraphPageRef;
        public CheckinGraphViewModel(INavigation navigation, CheckinGraphPage checkinGraphPage)
        {
            navigationRef = navigation;
            checkinGraphPageRef = checkinGraphPage;
            ShowBackButton = true;
            BackLogoSource = "resource://Evlefen.Images.arrow-white-back.svg";
            MenuImageSource = "resource://Evlefen.Images.menu-white.svg";
            IsHeaderTextVisible = true;
            HeaderText = "Check-ins";
            HeaderTextColor = Color.White;
            // The back button only gets to navigation through this command, so navigationRef must
            // be assigned before it, as it is above.
            ClickBack = new Command(ExecuteBackClicked);
        }
        void ExecuteBackClicked(object obj)
        {
            navigationRef.PopAsync();
        }
    }
}
