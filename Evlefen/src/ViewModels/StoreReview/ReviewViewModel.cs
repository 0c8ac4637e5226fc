/*
 * Submits free-text user feedback. The text must be non-blank; it is then sent with the stored
 * customer ID and a device description. The page closes only when the service confirms with its
 * exact success message. Any other reply, a validation failure, a lost connection or an exception
 * ends in an alert on the page. The progress indicator is hidden after every outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.BusinessObjects.Model.StoreReview;
using Evlefen.DependencyInjection;
using Evlefen.Views.StoreReview;
using Plugin.StoreReview.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.StoreReview
{
    public class ReviewViewModel : BaseViewModel
    {
        private ReviewPage reviewPageRef;

        string _ReviewText = string.Empty;
        public string ReviewText
        {
            get => _ReviewText;
            set => SetProperty(ref _ReviewText, value);
        }

        /// <summary>
        /// Expression-bodied, so each read of SubmitReview creates a fresh Command.
        /// </summary>
        public ICommand SubmitReview => new Command(async () => await ExecuteSubmitReview());
        public ReviewViewModel(ReviewPage reviewPage)
        {
            reviewPageRef = reviewPage;
            ClickBack = new Command(async () => await ExecuteBack());
        }

        //====================================================================================================================
        public async Task ExecuteSubmitReview()
        {
            try
            {
                if(DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    // Validation sees the trimmed text, but the request below sends ReviewText as
                    // typed, surrounding spaces included.
                    string validationMessage = ValidateReview(ReviewText.Trim());

                    // "Pass" is the value ValidateReview returns for valid input; any other string
                    // is a message to show the user.
                    if(validationMessage.Equals("Pass"))
                    {
                        IServiceModule ServiceModule = IocHelper.Resolve<IServiceModule>();
                        DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                        // Cid falls back to an empty string when no customer ID has been saved.
                        // OsType joins the device model, platform and OS version into one labelled
                        // string.
                        SubmitReviewRequestModel data = new SubmitReviewRequestModel
                        {
                            Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                            Feedback = ReviewText,
                            OsType = "Device Model: " + DeviceInfo.Model + ", Device OS: " +
                            DeviceInfo.Platform.ToString() + ", OS Version: " + DeviceInfo.VersionString
                        };

                        CheckCustomerStandingOrderResponse response = await ServiceModule.SubmitReview(data);

                        // Success needs both the Success flag and this exact message text. A
                        // successful reply worded any other way is still shown, but the page stays
                        // open.
                        if(response.Success && response.Data.Message.Equals("Feedback submitted successfully"))
                        {
                            await reviewPageRef.DisplayAlert("", response.Data.Message, "OK");
                            // The page is removed only after the user dismisses the confirmation
                            // alert.
                            await reviewPageRef.Navigation.PopModalAsync();
                        }
                        else
                            await reviewPageRef.DisplayAlert("", response.Data.Message, "OK");
                    }
                    else
                        await reviewPageRef.DisplayAlert("", validationMessage, "OK");
                }
                else
                    await reviewPageRef.DisplayAlert("", strings.LostInternet, "OK");
            }
            catch(Exception e)
            {
                Crashes.TrackError(e,
                new Dictionary<string, string>
                {
                    {"Filename","ReviewViewModel.cs" },
                    {"Where","ExecuteSubmitReview()" }
                });
                // The catch handles a null ReviewText reaching Trim and any failure in the service
                // call; in both cases the user sees the generic sync message.
                await reviewPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
            }

            // Runs after the try/catch on every path, so the indicator is hidden whether or not it
            // was shown.
            DependencyService.Get<IProgressService>().HideProgress();
        }

        //=================================================================================================
        private string ValidateReview(string reviewText)
        {
            try
            {
                // Whitespace-only input fails the same way as empty input.
                if(string.IsNullOrWhiteSpace(reviewText))
                    return "Please type in your feedback";
                else
                    return "Pass";
            }
            catch(Exception e)
            {
                Crashes.TrackError(e,
                new Dictionary<string, string>
                {
                    {"Filename","ReviewViewModel.cs" },
                    {"Where","ExecuteSubmitReview()" }
                });
                return "There was a problem, please try again";
            }
        }

        //=================================================================================================
        private async Task ExecuteBack()
        {
            await reviewPageRef.Navigation.PopAsync();
        }
    }
}
