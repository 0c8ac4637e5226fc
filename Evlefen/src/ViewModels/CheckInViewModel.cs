/*
 * Backs the check-in list page: the constructor sets up the shared header, with the menu and home
 * actions routed to the page, and GetSurveyGroups loads the survey groups into CheckInListData for
 * binding. Nothing in this class starts the load, and failures surface as alerts on the page.
 */
using System.Collections.ObjectModel;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.DependencyInjection;
using Evlefen.Views.CheckInPages;
using Xamarin.Forms;

namespace Evlefen.ViewModels
{
    public class CheckInViewModel : BaseViewModel
    {
        readonly CheckInPage checkinPageRef;
        private ObservableCollection<SurveyGroup> checkInList;
        private bool _ShowNoPackLabel;
        private bool _ShowMainLayout = true;
        /// <summary>
        /// Starts with the shared no-packs text, while ShowMainLayout starts visible and
        /// ShowNoPackLabel hidden; no method here changes these three.
        /// </summary>
        private string _NoPackText = strings.NoPacksAvailable;

        public ObservableCollection<SurveyGroup> CheckInListData
        {
            set { SetProperty(ref checkInList, value); }
            get { return checkInList; }
        }

        public bool ShowNoPackLabel
        {
            set { SetProperty(ref _ShowNoPackLabel, value); }
            get { return _ShowNoPackLabel; }
        }

        public bool ShowMainLayout
        {
            set { SetProperty(ref _ShowMainLayout, value); }
            get { return _ShowMainLayout; }
        }

        public string NoPackText
        {
            set { SetProperty(ref _NoPackText, value); }
            get { return _NoPackText; }
        }

        public CheckInViewModel(
            INavigation navigation,
            CheckInPage checkInPage)
        {
            checkinPageRef = checkInPage;
            navigationRef = navigation;
            ShowMenuButton = true;
            IsHeaderTextVisible = true;
            HeaderText = "Check-ins";
            HeaderTextColor = Color.White;
            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.home-white.svg";
            // Menu and home taps are handled by the page's own methods, not by this view model.
            ClickMenu = new Command(checkinPageRef.ExecuteMenuClicked);
            ClickHome = new Command(checkinPageRef.ExecuteHomeClicked);
        }

        internal async Task GetSurveyGroups()
        {
            // When offline, an alert is shown and neither the request nor the spinner is started.
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var response = await IocHelper.Resolve<IServiceModule>().GetSurveyGroups();
                // The spinner is hidden on both status branches. With status OK but Success false,
                // the current list is kept and no alert is shown.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    DependencyService.Get<IProgressService>().HideProgress();
                    if (response.Success)
                    {
                        // Assigning a new collection goes through the setter, so the bound list
                        // gets a property change.
                        CheckInListData = new ObservableCollection<SurveyGroup>(response.data.survey_groups);
                    }
                }
                else
                {
                    DependencyService.Get<IProgressService>().HideProgress();
                    // A non-OK response shows its Status text as the alert message.
                    await checkinPageRef.DisplayAlert("", response.Status, strings.OK);
                }
            }
            else
            {
                await checkinPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }
        }
    }
}
