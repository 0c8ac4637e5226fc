/*
 * Drives the login screen: it holds the entered email and password, checks them locally, and calls
 * the service module either to log in or to request a password reset. A successful login copies
 * the customer's ID, names and several URLs into the settings service. It then pushes the
 * terms-and-conditions page and removes the login page from the stack. Each service path checks
 * connectivity first, reports problems through alerts on the LoginPage passed to the constructor,
 * and logs exceptions to App Center Crashes. That page reference must be set before any command
 * runs, because every alert, focus change and back navigation goes through it.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Newtonsoft.Json;
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Login;
using Evlefen.DependencyInjection;
using Evlefen.Views.TermsAndConditions;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Evlefen
{
    public class LoginPageViewModel : BaseViewModel
    {
        private string email = string.Empty;
        private string password = string.Empty;
        /// <summary>
        /// The owning page; alerts, password focus, the forgot-password handler and back navigation
        /// all go through it, so it must not be null.
        /// </summary>
        private readonly LoginPage loginPageReference;


        /// <summary>
        /// Each read of these expression-bodied properties builds a new Command; this one and
        /// GoToStartAssessment both just pop the current page.
        /// </summary>
        public ICommand ClickLoginBack => new Command(async () => await ExecuteLoginBackCommand());

        public ICommand TappedLogin => new Command(async () => await ExecuteLoginCommand());

       
        public ICommand GoToStartAssessment => new Command(async () => await ExecuteLoginBackCommand());

        /// <summary>
        /// Moves input focus to the password field through the page.
        /// </summary>
        public ICommand FocusPassword => new Command(ExecuteFocusPassword);

        /// <summary>
        /// ValidateCredentials and the login request read the backing fields email and password
        /// directly, not these properties.
        /// </summary>
        public string Email
        {
            get => email;
            set => SetProperty(ref email, value);
        }

        public string Password
        {
            get => password;
            set => SetProperty(ref password, value);
        }

        public LoginPageViewModel(INavigation navigation, LoginPage loginPage)
        {
            loginPageReference = loginPage;
            // navigationRef is inherited; after a successful login it is used to push the terms
            // page.
            this.navigationRef = navigation;
        }

        /// <summary>
        /// Shows the progress overlay only on the valid-email path. If the API call throws, the
        /// catch logs the error, hides it and shows the sync-problem alert.
        /// </summary>
        internal async Task ExecuteForgotPassword(string emailId)
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    // An empty string means the address passed every check; otherwise the value is
                    // the message to show.
                    string validationMessage = ValidateForgotPasswordEmail(emailId);
                    if(validationMessage.Equals(string.Empty))
                    {
                        DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                        // The overlay is hidden only once the call returns. The alert reads
                        // result.Data.Message, so a response without Data throws and is handled by
                        // the catch.
                        LoginPageModel result = await IocHelper.Resolve<IServiceModule>().ForgotPasswordAPI(emailId);
                        DependencyService.Get<IProgressService>().HideProgress();
                        await loginPageReference.DisplayAlert("", result.Data.Message, strings.OK);
                    }
                    else
                    {
                        await loginPageReference.DisplayAlert("", validationMessage, strings.OK);
                        // After the validation alert, the page's forgot-password handler is called
                        // again with null sender and arguments.
                        loginPageReference.ClickedForgotPassword(null, null);
                    }
                }
                else
                    await loginPageReference.DisplayAlert("", strings.LostInternet, strings.OK);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{{"Filename", "LoginPageViewModel"}, {"Where", "ExecuteForgotPassword"}});
                DependencyService.Get<IProgressService>().HideProgress();
                await loginPageReference.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }
        }



        /// <summary>
        /// Returns an empty string when the address is valid, otherwise the first failing message,
        /// checked in the order blank, length, format. For example, "   " trims to empty and gives
        /// "Please enter your email address". The length check uses the untrimmed string, so
        /// surrounding spaces count toward the 200.
        /// </summary>
        private string ValidateForgotPasswordEmail(string emailId)
        {
            string resultstring = String.Empty;
            if (!emailId.Trim().Equals(String.Empty))
            {
                if (emailId.Length <= 200)
                {
                    if (!Regex.IsMatch(emailId.Trim(), @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" + @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" + @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$"))
                    {
                        resultstring = "Please enter a valid email address";
                    }
                }  
                else
                    resultstring = "Sorry, email address should be less than 200 characters.";
            }
            else
                resultstring = "Please enter your email address";

            return resultstring;

        }

        public async Task ExecuteLoginCommand()
        {
            try
            {
                // Analytics is logged before the connectivity check, so offline taps are counted
                // too.
                IocHelper.Resolve<IAnalytics>().LogEvent("Login Page", "Login Button", "User Actions/Clicks");
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                   
                    string validateResult = ValidateCredentials();

                    if (validateResult.Equals(String.Empty))
                    {
                        // The overlay is shown only here. The single HideProgress after the outer
                        // if/else runs on every path that does not throw, including those that
                        // never showed it.
                        DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                        var serviceModule = IocHelper.Resolve<IServiceModule>();
                        var login = new LoginRequestModel()
                        {
								Email = email,
								Password = password,
                            ApiVersion = 2
                        };
                        var result = await serviceModule.CheckIfValidUser(login);

                        // A non-OK HTTP status shows result.Status as the alert text. An OK status
                        // whose Status is not "Success" shows the generic check-email message
                        // instead.
                        if (result.StatusCode == HttpStatusCode.OK)
                        {
                            if (result.Status == "Success")
                            {
                                if (!string.IsNullOrEmpty(result.C_id))
                                {
                                    // OldCustomerID is written at logout by MyAccountViewModel.
                                    // When a different customer signs in, or none signed in before
                                    // (empty value), all local notifications are removed.
                                    if (result.C_id != DependencyService.Get<ISettingsService>().GetValueOrDefault("OldCustomerID", string.Empty))
                                    {
                                        DependencyService.Get<ILocalNotifications>().RemoveAllNotifications();
                                    }
                                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("CustomerID", result.C_id);
                                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("FirstName", result.FirstName);
                                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("LastName", result.LastName);
                                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("recoURL", result.RecommendationsUrl);
                                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("MedicationsUrl", result.MedicationsUrl);
                                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("BrochureUrl", result.BrochureUrl);

                                    // Only a subscriber without autoship sets ShouldGrayOutPages
                                    // to true; nothing in this method sets it back to false.
                                    if (result.Subscriber == true && result.AutoShip == false)
                                    {
                                        DependencyService.Get<ISettingsService>().AddOrUpdateValue("ShouldGrayOutPages", true);
                                    }
                                    // Persists the batch of values written above.
                                    DependencyService.Get<ISettingsService>().Save();
                                }
                                // The terms page is pushed even when C_id is empty; in that case
                                // no settings are written.
                                await navigationRef.PushAsync(new TermsConditionsPage(), true);
                                
                                // The push happens first, so the stack never becomes empty. Only
                                // the root page is checked, and it is removed only if it is a
                                // LoginPage.
                                var page = Application.Current.MainPage.Navigation.NavigationStack.ToList().FirstOrDefault() as LoginPage;
                                if (page != null)
                                    Application.Current.MainPage.Navigation.RemovePage(page);
                            }
                            else
                                await loginPageReference.DisplayAlert("", strings.CheckEmailPassword, strings.OK);
                        }
                        else
                        {
                            await loginPageReference.DisplayAlert("", result.Status, strings.OK);
                        }

                    }
                    else
                    {
                        await loginPageReference.DisplayAlert("", validateResult , strings.OK);
                    }

                }
                else
                    await loginPageReference.DisplayAlert("", strings.LostInternet, strings.OK);

                DependencyService.Get<IProgressService>().HideProgress();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> { { "Filename", "LoginPageViewModel" }, { "Where", "ExecuteLoginCommand" } });
                // Any failure hides the progress overlay and shows the sync-problem alert.
                DependencyService.Get<IProgressService>().HideProgress();
                await loginPageReference.DisplayAlert("", strings.ProblemInSync, strings.OK);
            }
        }

        string ValidateCredentials()
        {
            string resultstring = String.Empty;
            if (!email.Trim().Equals(String.Empty))
            {
                if (email.Length <= 200)
                {
                    if (!password.Trim().Equals(String.Empty))
                    {
                        if (password.Length <= 100)
                        {
                            if (!IsValidEmail(email))
                            {
                                resultstring = "Please enter a valid email address";

                            }
                        }
                        else
                            resultstring = "Sorry, password should be less than 100 characters.";
                    }
                    else
                        resultstring = "Enter email address/password";
                }
                else
                    resultstring = "Sorry, email address should be less than 200 characters.";

            }
            else
                resultstring = "Enter email address/password";

            return resultstring;
        }

        private async Task ExecuteLoginBackCommand()
        {
            // Pops from the owning page's own navigation stack rather than from navigationRef.
            await loginPageReference.Navigation.PopAsync();
        }

        private void ExecuteFocusPassword(object obj)
        {
            loginPageReference.FocusPassword();
        }

    }

}
