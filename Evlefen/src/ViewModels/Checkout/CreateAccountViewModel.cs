/*
 * Collects an email and two passwords to create an account during checkout, and prefills the email
 * from any stored signup data. Submitting calls ValidatePasswordFields, which returns either a
 * message for the user or the sentinel "pass". Only on "pass" is a request built from the trimmed
 * fields and the stored customer id and sent to the service module. On success the page moves on
 * to choosing a payment; validation, connectivity and server errors are shown as alerts on the
 * page passed to the constructor.
 */
using Evlefen.BusinessObjects.Model.Checkout.CreateAccount;
using Evlefen.DependencyInjection;
using Evlefen.ViewModels.Checkout;
using Evlefen.Views.Checkout;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model.Assessment;

namespace Evlefen.ViewModels.Checkout
{
    public class CreateAccountViewModel : BaseViewModel
    {
        CreateAccountPage createAccountPageRef;

        private string _CustomerEmail;
        public string CustomerEmail {
            get => _CustomerEmail;
            set => SetProperty(ref _CustomerEmail, value);
        }

        private string _CustomerPassword;
        public string CustomerPassword {
            get => _CustomerPassword;
            set => SetProperty(ref _CustomerPassword, value);
        }

        private string _CustomerReEnteredPassword;
        public string CustomerReEnteredPassword {
            get => _CustomerReEnteredPassword;
            set => SetProperty(ref _CustomerReEnteredPassword, value);
        }

        public ICommand SubmitAccoutDetails => new Command(async () => await ExecuteSubmit());

        public ICommand ClickAccountBack => new Command(async () => await ExecuteClickAccountBack());

        public CreateAccountViewModel(CreateAccountPage createAccountPage)
        {
            createAccountPageRef = createAccountPage;

             // When "SignupData" has never been stored, the empty default deserializes to null,
             // and the email is left for the user to type.
             var signupData = DependencyService.Get<ISettingsService>().GetValueOrDefault("SignupData", string.Empty);
            CustomerEmail = JsonConvert.DeserializeObject<SignupRequestModel>(signupData)?.Email;
        }

        /// <summary>
        /// Returns the message of the first rule that fails, checked in this order: connectivity,
        /// email present, both passwords non-blank, trimmed length at least 6, raw length at most
        /// 100, exact match; if none fails it returns "pass". For example, "  abc12 " trims to five
        /// characters and fails the minimum, while "abcdef" and "abcdef " both pass the length
        /// rules and fail only at the match, which compares untrimmed text.
        /// </summary>
        string ValidatePasswordFields(string newPassword, string rePassword)
        {
            if (!DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                return strings.LostInternet;
            }
            if (String.IsNullOrWhiteSpace(CustomerEmail))
                return "Please enter your email";
            if ((string.IsNullOrEmpty(newPassword)) || (newPassword.Trim().Equals(string.Empty)))
                return "Please enter password";
            if ((string.IsNullOrEmpty(rePassword)) || (rePassword.Trim().Equals(string.Empty)))
                return "Please re-enter your password";
            // Minimum lengths are measured after trimming, as the request sends the trimmed values.
            if (newPassword.Trim().Length < 6)
                return "Password must be at least 6 characters long";
            if (rePassword.Trim().Length < 6)
                return "Re-entered password must have at least 6 characters";
            // The upper bound counts the untrimmed characters, so surrounding spaces count toward
            // the 100.
            if (newPassword.Length > 100)
                return "Password must be less than 100 characters";
            if (rePassword.Length > 100)
                return "Re-entered password must be less than 100 characters";
            // String.Equals here is ordinal and case-sensitive, so "Abcdef" and "abcdef" do not
            // match.
            if (!newPassword.Equals(rePassword))
                return "Passwords don't match";
            return "pass";
        }
        public async Task ExecuteSubmit()
        {
            var passMessage = ValidatePasswordFields(CustomerPassword, CustomerReEnteredPassword);
            // Only the exact sentinel lets the request through; any other string is shown to the
            // user as the error message.
            if (passMessage.Equals("pass"))
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    // If no customer id was stored, an empty id is used and the request is still
                    // sent.
                    var customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    var request = new CreateAccountRequestModel()
                    {
                        Cid = customerId,
                        Email = CustomerEmail.Trim(),
                        Password = CustomerPassword.Trim(),
                        ConfirmPassword = CustomerReEnteredPassword.Trim(),
                        UserLog = false,
                        IsMarketplace = true,
                        Process = true
                    };
                    var response = await IocHelper.Resolve<BusinessObjects.IServiceModule>().CreateUserAccountAsync(request);
                    if (response.Success)
                    {
                        await createAccountPageRef.Navigation.PushAsync(new ChoosePaymentPage());
                    }
                    else
                    {
                        // On failure the alert shows the server's own message from
                        // CreateAccountData.
                        await createAccountPageRef.DisplayAlert("", response.CreateAccountData.Message, strings.OK);
                    }
                }
                else
                {
                    await createAccountPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            else
            {
                await createAccountPageRef.DisplayAlert("", passMessage, "OK");
            }
            // The progress indicator is hidden after every branch, including the ones that never
            // showed it.
            DependencyService.Get<IProgressService>().HideProgress();
        }
        async Task ExecuteClickAccountBack()
        {
            await createAccountPageRef.Navigation.PopAsync();
        }
    }
}
