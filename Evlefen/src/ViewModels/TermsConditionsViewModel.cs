/*
 * Backs the terms page: the checkbox toggles the agree button's enabled flag, and accepting saves
 * a settings flag and replaces the app's main page with the landing tabs. Execute_AcceptedClicked
 * does not check the checkbox state itself. The constructor only sets up the header with the logo
 * and hides the right menu.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Evlefen.BusinessObjects;
using Evlefen.DependencyInjection;
using Evlefen.Views.Landing;
using Evlefen.Views.TermsAndConditions;
using Xamarin.Forms;

namespace Evlefen.ViewModels
{
    public class TermsConditionsViewModel : BaseViewModel
    {
        private FileImageSource _CheckBoxImg = "UnCheck.png";
        private readonly TermsConditionsPage _termsConditionsPage;
        private bool _AgreeBtnEnabled;
        private Command CheckBoxClickedCommand;
        private Command AcceptedClickedCommand;

        public FileImageSource CheckBoxImg 
        {
            set { SetProperty(ref _CheckBoxImg, value); }
            get { return _CheckBoxImg; }
        }

        public bool AgreeBtnEnabled
        {
            set { SetProperty(ref _AgreeBtnEnabled, value); }
            get { return _AgreeBtnEnabled; }
        }

        public Command CheckBoxClicked
        {
            get { return CheckBoxClickedCommand ?? (CheckBoxClickedCommand = new Command(Execute_Checkbox_Clicked)); }
        }

        public Command AcceptedClicked
        {
            get
            {
                return AcceptedClickedCommand ?? (AcceptedClickedCommand = new Command(Execute_AcceptedClicked));
            }
        }

        public TermsConditionsViewModel(
            INavigation navigation,
            TermsConditionsPage termsConditionsPage)
        {
            navigationRef = navigation;
            _termsConditionsPage = termsConditionsPage;
            ShowDummyBackButton = true;
            IsHeaderLogoVisible = true;
            HeaderLogoSource = "resource://Evlefen.Images.evlefen-logo.svg";
            ShowRightNavMenu = false;
        }

        void Execute_Checkbox_Clicked()
        {
            // Edits File on the existing image source instead of assigning a new one, so the
            // CheckBoxImg setter is not called; AgreeBtnEnabled always follows the image state.
            if (CheckBoxImg.File.Equals("UnCheck.png"))
            {
                CheckBoxImg.File = "Check.png";
                AgreeBtnEnabled = true;
            }
            else
            {
                CheckBoxImg.File = "UnCheck.png";
                AgreeBtnEnabled = false;
            }
        }

        void Execute_AcceptedClicked()
        {
            //Set flag in local that terms & conditions are shown
            //Show Landing page & remove this
            var commonSettingsService = DependencyService.Get<ISettingsService>();
            // Stored under "IsTermsAndConditionAccepted" and saved before the main page is
            // swapped.
            commonSettingsService.AddOrUpdateValue("IsTermsAndConditionAccepted", true);
            commonSettingsService.Save();

            // Setting MainPage replaces the whole current navigation stack, terms page included.
            Application.Current.MainPage = new NavigationPage(new LandingTabbedPage());

            // Every page below the top of the new stack is removed and the top page is kept; a
            // stack holding only the landing page gives Count - 1 = 0 pages to remove.
            var navigatedPages = Application.Current.MainPage.Navigation.NavigationStack.ToList().Take(Application.Current.MainPage.Navigation.NavigationStack.Count - 1).ToList();
            for (var i = 0; i < navigatedPages.Count; i++)
            {
                Application.Current.MainPage.Navigation.RemovePage(navigatedPages[i]);
            }
        }
    }
}
