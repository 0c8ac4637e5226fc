/*
 * Backs a profile screen. GetPillData checks connectivity, reads the stored customer ID and asks
 * the service module for profile information. It then copies first name, last name, email and
 * phone into bindable properties, or shows the service status or a lost-connection alert on the
 * owning page. The page passed to the constructor is used for alerts, for navigation and for the
 * back command. Contact taps open an email composer or the phone dialer, and the delete-account
 * command pushes a separate page; exceptions in these two handlers are logged to App Center
 * Crashes and not rethrown.
 */
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;

namespace Evlefen.ViewModels.EvlefenlInfo
{
    public class EvlefenlInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// Page that owns this view model; its DisplayAlert, Navigation stack and ExecuteBack are
        /// all used here.
        /// </summary>
        readonly Views.EvlefenlInfo.EvlefenlInfoPage evlefenlInfoPageRef;

        #region Commands
        /// <summary>
        /// The getter builds a new Command on every read, and the command parameter is passed on as
        /// the contact kind.
        /// </summary>
        public ICommand ContactTapped => new Command(async (z) => await ExecuteContactTapped(z));
        public ICommand DeleteAccountTapped => new Command( async () => await ExecuteDeleteAccount());
        #endregion


        #region Declarations
        string _FirstName;
        public string FirstName
        {
            get { return _FirstName; }
            set { SetProperty(ref _FirstName, value); }
        }
        string _LastName;
        public string LastName
        {
            get { return _LastName; }
            set { SetProperty(ref _LastName, value); }
        }
        string _Email;
        public string Email
        {
            get { return _Email; }
            set { SetProperty(ref _Email, value); }
        }
        string _Phone;
        public string Phone
        {
            get { return _Phone; }
            set { SetProperty(ref _Phone, value); }
        }
        #endregion

        public EvlefenlInfoViewModel(Views.EvlefenlInfo.EvlefenlInfoPage evlefenlInfoPage)
        {
            evlefenlInfoPageRef = evlefenlInfoPage;
            ClickBack = new Command(async () => await evlefenlInfoPageRef.ExecuteBack());
        }
        public async Task GetPillData()
        {
            // Offline, nothing is fetched and the properties keep their previous values; only the
            // alert is shown.
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                // An unset customer ID is sent as an empty string; the request is still made.
                var customerID = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                var result = await IocHelper.Resolve<IServiceModule>().GetPillInformation(customerID);
                // The profile fields are read only when both the HTTP status is OK and the
                // payload's Success flag is true.
                if (result.StatusCode == HttpStatusCode.OK && result.Success)
                {
                    FirstName = result.Data.ProfileInformation.FirstName;
                    LastName = result.Data.ProfileInformation.LastName;
                    Email = result.Data.ProfileInformation.Email;
                    Phone = result.Data.ProfileInformation.Phone;
                   
                }
                else
                {
                    await evlefenlInfoPageRef.DisplayAlert("", result.Status, strings.OK);
                }
            }
            else
            {
                await evlefenlInfoPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }

            // Runs after both branches, so the ShowProgress on the online path is matched once the
            // response or the alert has been handled.
            DependencyService.Get<IProgressService>().HideProgress();
        }

        async Task ExecuteContactTapped(object z)
        {
            try
            {
                // The parameter must be a string: exactly "email" opens the composer, and any
                // other string opens the dialer. A non-string parameter throws
                // InvalidCastException and a null throws NullReferenceException, and both are
                // caught below.
                if (((string)z).Equals("email"))
                {
                    await Xamarin.Essentials.Email.ComposeAsync(new EmailMessage
                    {
                        To = new List<string> { "info@shop.example" }
                    });
                }
                else
                {
                    PhoneDialer.Open("+15555550123");                    
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the cast or from the platform calls are logged with file and
                // method tags.
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename", "EvlefenlInfoViewModel.cs"},
                    {"Where", "ExecuteContactTapped()"}
                });
            }
        }

        async Task ExecuteDeleteAccount() 
        {
            try
            {
                // Pushes onto the page's own navigation stack, so the back action returns to this
                // screen.
                await evlefenlInfoPageRef.Navigation.PushAsync(new Views.DeleteAccount.DeleteAccountPage());
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename", "EvlefenlInfoViewModel.cs"},
                    {"Where", "ExecuteContactTapped()"}
                });
            }
        }
    }
}
