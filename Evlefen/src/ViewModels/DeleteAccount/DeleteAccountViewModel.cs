/*
 * Runs a two-step account deletion whose current step is held in the ShowConfirmView and
 * ShowCodeView flags, which the bound view switches between. ExecuteConfirmDelete asks the service
 * module to send a code and, on success, flips the flags to the code step. ExecuteVerifyAndDelete
 * sends the stored customer id and entered code first to verify, then to delete, and on success
 * clears stored settings and restarts navigation. Each network path checks connectivity first,
 * wraps the call in the progress overlay, and on an exception hides the overlay and reports the
 * error to App Center.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.DeleteAccount;
using Evlefen.DependencyInjection;
using Evlefen.Views.DeleteAccount;
using Evlefen.Views.Welcome;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.DeleteAccount
{
    /// <summary>
    /// Account deletion in two steps: the customer confirms and an authentication code is e-mailed,
    /// then the entered code is verified and the account deleted. Deletion signs the customer out.
    /// </summary>
    public class DeleteAccountViewModel : BaseViewModel
    {
        /// <summary>
        /// Page used for alerts, navigation and the keep-account action; it is fixed at
        /// construction.
        /// </summary>
        readonly DeleteAccountPage deleteAccountPageRef;

        /// <summary>
        /// Starts true so the page opens on the confirmation step; ExecuteConfirmDelete and
        /// ExecuteBack always set the two flags to opposite values.
        /// </summary>
        bool _ShowConfirmView = true;
        public bool ShowConfirmView { get => _ShowConfirmView; set => SetProperty(ref _ShowConfirmView, value); }
        bool _ShowCodeView;
        public bool ShowCodeView { get => _ShowCodeView; set => SetProperty(ref _ShowCodeView, value); }
        /// <summary>
        /// Bound to the code entry; it is trimmed before sending, and empty or whitespace-only
        /// input is rejected.
        /// </summary>
        string _AuthenticationCode;
        public string AuthenticationCode { get => _AuthenticationCode; set => SetProperty(ref _AuthenticationCode, value); }

        /// <summary>
        /// "Confirm" sends the code and shows the code step; "Resend" sends it again.
        /// </summary>
        public ICommand ConfirmDeleteTapped => new Command(async (x) => await ExecuteConfirmDelete(x as string));
        public ICommand VerifyAndDeleteAccount => new Command(async () => await ExecuteVerifyAndDelete());
        /// <summary>
        /// This calls the page's ExecuteBack, not this class's ExecuteBack.
        /// </summary>
        public ICommand KeepAccountTapped => new Command(async () => await deleteAccountPageRef.ExecuteBack());
        public ICommand ContanctCustomerCare => new Command(ExecuteCallCustomerCare);

        public DeleteAccountViewModel(DeleteAccountPage deleteAccountPage)
        {
            deleteAccountPageRef = deleteAccountPage;
            // The back control is routed to ExecuteBack, so from the code step it returns to the
            // confirmation step instead of leaving the page.
            ClickBack = new Command(ExecuteBack);
        }

        /// <summary>
        /// From the code step, back returns to the confirmation; otherwise it leaves the page.
        /// </summary>
        public void ExecuteBack()
        {
            if (ShowCodeView)
            {
                ShowCodeView = false;
                ShowConfirmView = true;
            }
            else
            {
                deleteAccountPageRef.Navigation.PopAsync();
            }
        }

        async Task ExecuteConfirmDelete(string choice)
        {
            try
            {
                // This returns before the overlay is shown, so no HideProgress call is needed on
                // this path.
                if (!DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    await deleteAccountPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                    return;
                }
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var response = await IocHelper.Resolve<IServiceModule>().SendDeleteAccAuthCodeAsync();
                // The overlay is hidden before the result is checked, so it does not cover the
                // alert; the catch hides it if the call throws.
                DependencyService.Get<IProgressService>().HideProgress();
                // Both the HTTP status and the body's Success flag must hold.
                if (response.StatusCode == HttpStatusCode.OK && response.Success)
                {
                    // Any parameter other than exactly "Confirm", such as "Resend" or null, keeps
                    // the current view and just shows the server message.
                    if (choice == "Confirm")
                    {
                        ShowConfirmView = false;
                        ShowCodeView = true;
                    }
                    else
                    {
                        await deleteAccountPageRef.DisplayAlert("", response.Data?.Message, strings.OK);
                    }
                }
                else
                {
                    // If Data or its Message is null, the alert shows the Status text instead.
                    await deleteAccountPageRef.DisplayAlert("", response.Data?.Message ?? response.Status, strings.OK);
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IProgressService>().HideProgress();
                // The exception is swallowed after reporting, so the user sees no alert.
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "Filename", "DeleteAccountViewModel.cs" },
                    { "Where", "ExecuteConfirmDelete()" },
                });
            }
        }

        /// <summary>
        /// Verifies the entered code, then deletes the account; after deletion the stored customer
        /// is removed and the app starts over at the welcome page.
        /// </summary>
        async Task ExecuteVerifyAndDelete()
        {
            try
            {
                // Checked before connectivity, so empty input never reaches the network; "   "
                // counts as empty.
                if (string.IsNullOrWhiteSpace(AuthenticationCode))
                {
                    await deleteAccountPageRef.DisplayAlert("", "Please enter the authentication code", strings.OK);
                    return;
                }
                if (!DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    await deleteAccountPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                    return;
                }
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                // Cid is an empty string when no customer id is stored.
                var request = new DeleteAccRequestModel
                {
                    Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                    AuthCode = AuthenticationCode.Trim()
                };
                var serviceModule = IocHelper.Resolve<IServiceModule>();
                // The delete call reuses the same request and runs only when verify returned OK
                // with Success. If verify fails, response still holds the verify result, so the
                // alert and the check below report that failure.
                var response = await serviceModule.VerifyOrDeleteAccAsync(request, "verify");
                if (response.StatusCode == HttpStatusCode.OK && response.Success)
                {
                    response = await serviceModule.VerifyOrDeleteAccAsync(request, "delete");
                }
                DependencyService.Get<IProgressService>().HideProgress();
                // The alert is awaited so the message appears on this page before the main page is
                // replaced.
                await deleteAccountPageRef.DisplayAlert("", response.Data?.Message ?? response.Status, strings.OK);
                if (response.StatusCode == HttpStatusCode.OK && response.Success)
                {
                    var settings = DependencyService.Get<ISettingsService>();
                    // These three keys are removed and then persisted with Save, so the next
                    // launch no longer sees a stored customer.
                    settings.RemoveValue("CustomerID");
                    settings.RemoveValue("DataLoaded");
                    settings.RemoveValue("IsTermsAndConditionAccepted");
                    settings.Save();
                    // Assigning a new NavigationPage as MainPage discards the whole existing
                    // navigation stack.
                    Application.Current.MainPage = new NavigationPage(new WelcomePage());
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "Filename", "DeleteAccountViewModel.cs" },
                    { "Where", "ExecuteVerifyAndDelete()" },
                });
            }
        }

        void ExecuteCallCustomerCare()
        {
            try
            {
                // If the device cannot open the dialer, the exception is reported, not shown.
                PhoneDialer.Open("+15555550100");
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "Filename", "DeleteAccountViewModel.cs" },
                    { "Where", "ExecuteCallCustomerCare()" },
                });
            }
        }
    }
}
