/*
 * Drives a three-step about screen: three flags choose which reason panel is visible, and ShowNext
 * and ShowPrevious move between them one step at a time. Exactly one flag is true at any time,
 * starting with the first. Moving past the third reason pushes the start assessment page.
 */
using Evlefen.DependencyInjection;
using Evlefen.Views.Welcome;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Windows.Input;
using Evlefen.ViewModels.Assessment;
using System;

namespace Evlefen.ViewModels.Welcome
{
    public class AboutPageViewModel : BaseViewModel
    {
        readonly AboutPage aboutPageRef;
        private bool _ShowFirstReason = true;
        private bool _ShowSecondReason;
        private bool _ShowThirdReason;

        public bool ShowFirstReason
        {
            set { SetProperty(ref _ShowFirstReason, value); }
            get { return _ShowFirstReason; }
        }

        public bool ShowSecondReason
        {
            set { SetProperty(ref _ShowSecondReason, value); }
            get { return _ShowSecondReason; }
        }

        public bool ShowThirdReason
        {
            set { SetProperty(ref _ShowThirdReason, value); }
            get { return _ShowThirdReason; }
        }

        #region Common Commands
        /// <summary>
        /// Expression-bodied, so each read creates a new Command.
        /// </summary>
        public ICommand ShowNext => new Command(async () => await ShowNextPage());

        public ICommand ShowPrevious => new Command(ShowPreviousPage);
        #endregion

        public AboutPageViewModel(
            INavigation navigation,
            AboutPage aboutPage)
        {
            aboutPageRef = aboutPage;
            navigationRef = navigation;

        }

        /// <summary>
        /// After the third reason the flags are left as they are, so coming back shows the third
        /// reason again.
        /// </summary>
        async Task ShowNextPage()
        {
            if (ShowFirstReason)
            {
                ShowFirstReason = false;
                ShowSecondReason = true;
            }
            else if (ShowSecondReason)
            {
                ShowSecondReason = false;
                ShowThirdReason = true;
            }
            else
            {
                await aboutPageRef.Navigation.PushAsync(new StartAssessPage());
            }
        }

        /// <summary>
        /// On the first reason this does nothing.
        /// </summary>
        void ShowPreviousPage()
        {
            if (ShowThirdReason)
            {
                ShowSecondReason = true;
                ShowThirdReason = false;
            }
            else if (ShowSecondReason)
            {
                ShowFirstReason = true;
                ShowSecondReason = false;
            }
        }
    }
}
