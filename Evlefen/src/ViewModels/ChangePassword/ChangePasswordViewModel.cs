/*
 * Backs the change-password screen, whose three password entries bind to this view model's
 * properties. The submit command runs ExecuteSubmit, which first checks the fields locally. It
 * then sends the stored customer ID with the old and new passwords to the service module and
 * reports every outcome through alerts on the page. Validation returns either the sentinel "pass"
 * or the first failing message. After a successful change all three fields are cleared.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.ChangePassword;
using Evlefen.Views.ChangePassword;
using Xamarin.Forms;

namespace Evlefen.ViewModels.ChangePassword
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        #region Fields

        private readonly ChangePasswordPage changePasswordPageRef;

        #endregion

        #region Constructor
        public ChangePasswordViewModel(INavigation navigation, ChangePasswordPage changePasswordPage)
        {
            changePasswordPageRef = changePasswordPage;
            // navigationRef is not declared in this class; the assignment sets a member inherited
            // from BaseViewModel.
            navigationRef = navigation;

            ShowMenuButton = true;
            MenuImageSource = "resource://Evlefen.Images.menu-white.svg";

            IsHeaderTextVisible = true;
            HeaderText = "Change password";
            HeaderTextColor = Color.White;

            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.home-white.svg";

            // Menu and home taps are handled by the page itself, not by this view model.
            ClickMenu = new Command(changePasswordPageRef.ExecuteMenuClicked);
            ClickHome = new Command(changePasswordPageRef.ExecuteHomeClicked);

            // The command discards the task; ExecuteSubmit catches a failed call itself.
            SubmitPasswordClicked = new Command(async () => await ExecuteSubmit());
        }

        #endregion

        #region  Commands

        public ICommand SubmitPasswordClicked { get; set; }

        #endregion

        #region properties
        /// <summary>
        /// Each setter raises a change notification on every assignment. That is how clearing the
        /// fields after a successful change also empties the bound entries.
        /// </summary>
        private string _OldPassword;
        public string OldPassword
        {
            get { return _OldPassword; }
            set
            {
                _OldPassword = value;
                OnPropertyChanged("OldPassword");
            }
        }

        private string _NewPassword;
        public string NewPassword
        {
            get { return _NewPassword; }
            set
            {
                _NewPassword = value;
                OnPropertyChanged("NewPassword");
            }
        }

        private string _ConfirmNewPassword;
        public string ConfirmNewPassword
        {
            get { return _ConfirmNewPassword; }
            set
            {
                _ConfirmNewPassword = value;
                OnPropertyChanged("ConfirmNewPassword");
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// The checks run in a fixed order and the first failure wins. For example, old "abc" with
        /// an empty new password returns "Please enter new password", not a length error.
        /// ExecuteSubmit compares the result against the literal "pass".
        /// </summary>
        string ValidatePasswordFields(string oldPassword, string newPassword, string rePassword)
        {
            // Connectivity is checked first, so an offline user sees the lost-internet message
            // whatever the fields contain.
            if (!DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                return strings.LostInternet;
            }
            else if (oldPassword == null || oldPassword.Trim().Equals(string.Empty))
            {
                return "Please enter current password";
            }
            else if (newPassword == null || newPassword.Trim().Equals(string.Empty))
            {
                return "Please enter new password";
            }
            else if (rePassword == null || rePassword.Trim().Equals(string.Empty))
            {
                return "Please re-enter new password";
            }
            else if (oldPassword.Length < 6)
            {
                return "Current password must be at least 6 characters long";
            }
            else if (newPassword.Length < 6)
            {

                return "New Password must be at least 6 characters long";
            }
            else if (rePassword.Length < 6)
            {
                return "Re-entered password must have at least 6 characters";
            }
            else if (oldPassword.Length > 100)
            {
                return "Current password must be less than 100 characters";
            }
            else if (newPassword.Length > 100)
            {

                return "New Password must be less than 100 characters";
            }
            else if (rePassword.Length > 100)
            {
                return "Re-entered password must be less than 100 characters";
            }
            else if (!newPassword.Equals(rePassword))
            {
                return "New passwords don't match";
            }
            else if (oldPassword.Equals(newPassword))
            {
                return "New password cannot be same as current password";
            }
            else { return "pass"; }


        }

        /// <summary>
        /// The progress indicator is hidden on both status branches, and on a throw, which is
        /// reported as a sync problem.
        /// </summary>
        public async Task ExecuteSubmit()
        {
            var validationMessage = ValidatePasswordFields(OldPassword, NewPassword, ConfirmNewPassword);
            if (validationMessage.Equals("pass"))
            {
                // Connectivity is read again after validation. If the connection drops between the
                // two checks, the else branch shows the lost-internet alert.
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    try
                    {
                        DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                        // If no customer ID is stored, the empty default is still sent in the
                        // request.
                        var customerID = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("CustomerID", string.Empty);
                        var service = DependencyInjection.IocHelper.Resolve<IServiceModule>();

                        // The request's NewPassword takes ConfirmNewPassword; validation has
                        // already required that it equal NewPassword.
                        var changePasswordRequestModel = new ChangePasswordRequestModel()
                        {
                            Cid = customerID,
                            OldPassword = OldPassword,
                            NewPassword = ConfirmNewPassword
                        };

                        ChangePasswordResponseModel response = await service.ChangePassword(changePasswordRequestModel);

                        // Only 200 OK counts as success. The success text comes from
                        // response.Data.Message, while any other status shows response.Status.
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            // The fields are cleared before the progress indicator is hidden, so
                            // the form is already empty when the alert appears.
                            OldPassword = string.Empty;
                            NewPassword = string.Empty;
                            ConfirmNewPassword = string.Empty;
                            DependencyService.Get<IProgressService>().HideProgress();
                            await changePasswordPageRef.DisplayAlert("", response.Data.Message, strings.OK);
                        }
                        else
                        {
                            DependencyService.Get<IProgressService>().HideProgress();
                            await changePasswordPageRef.DisplayAlert("", response.Status, strings.OK);
                        }
                    }
                    catch (Exception)
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                        await changePasswordPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                    }
                }
                else
                {
                    await changePasswordPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }

            }
            else
            {
                // Validation failures show the message text directly and use a literal "OK" button
                // label.
                await changePasswordPageRef.DisplayAlert("", validationMessage, "OK");
            }

        }

        #endregion
    }
}
