/*
 * Sets up the shared header for the brochure screen: a navy title on a white bar, plus menu and
 * home icons. Their commands pass taps back to the page that was passed in.
 */
using Evlefen.Views.Brochure;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Brochure
{
    public class BrochureViewModel : BaseViewModel
    {
        private readonly BrochurePage brochurePageRef;

        public BrochureViewModel(BrochurePage brochurePage)
        {
            brochurePageRef = brochurePage;
            ShowMenuButton = true;
            MenuImageSource = "resource://Evlefen.Images.menu-navy.svg";

            IsHeaderTextVisible = true;
            HeaderBgColor = Color.White;
            HeaderText = "My Brochure";
            // The colour is read by key when the view model is built, so the application resources
            // must hold a Color named NavyBlue before this constructor runs.
            HeaderTextColor = (Color)(Application.Current.Resources["NavyBlue"]);

            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.home-navy.svg";

            ClickHome = new Command(brochurePage.ExecuteHomeClicked);
            ClickMenu = new Command(brochurePage.ExecuteMenuClicked);
        }
    }
}
