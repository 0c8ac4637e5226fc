/*
 * Backs the assessment intro page: its start command opens a new KycPage and its close command
 * returns to the root page, both through the navigation of the page passed to the constructor.
 */
using Evlefen.BusinessObjects;
using Evlefen.Views.Assessment;
using Evlefen.Views.Welcome;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Assessment
{
    public class StartAssessViewModel : BaseViewModel
    {
        /// <summary>
        /// A new Command is built on every read. Both commands only navigate and keep no state of
        /// their own.
        /// </summary>
        public ICommand StartAssessment
        {
            get
            {
                return new Command(async () =>
                {
                    await ExecuteAssessment();
                });
            }
        }
        public ICommand CloseIconTapped
        {
            get
            {
                return new Command(async () =>
                {
                    await ExecuteClose();
                });
            }
        }

        private StartAssessPage _StartAssessPage;
        public StartAssessViewModel(INavigation navigation, StartAssessPage startAssessPage)
        {
            this.navigationRef = navigation;
            this._StartAssessPage = startAssessPage;
        }

        private async Task ExecuteAssessment()
        {
            await this._StartAssessPage.Navigation.PushAsync(new KycPage());
        }

        private async Task ExecuteClose()
        {
            await this._StartAssessPage.Navigation.PopToRootAsync();
        }
    }
}
