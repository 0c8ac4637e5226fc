/*
 * Backs the cancellation reason pop-up: it shows the reasons from the supplied model, tracks which
 * ones the user ticks, checks the input on submit and passes the result on to the rest of the app.
 * Ticking goes through SingleCheckBoxCommand, which flips each Reason's image and keeps
 * SelectedReasonsList in step. Submitting goes through ClickSubmitReasons, which validates and
 * then calls ExecuteSubmitReasons. The data leaves through MessagingCenter, and the pop-up then
 * closes itself with PopModalAsync, so it has to be on the modal stack.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Microsoft.AppCenter.Crashes;
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects.Model.Cancellation;
using Evlefen.DependencyInjection;
using Evlefen.Views.CancellationPopUp;
using Xamarin.Forms;

namespace Evlefen.ViewModels
{
    public class CancellationPopUpViewModel : BaseViewModel
    {
        /// <summary>
        /// The pop-up page itself, used for alerts and for popping the modal instead of
        /// navigationRef.
        /// </summary>
        readonly CancellationReasonPopUp cancellationReasonPopUpRef;
        private List<Reason> _ReasonsList;
        /// <summary>
        /// Reason ids in the order they were ticked, with no duplicates, joined with commas on
        /// submit.
        /// </summary>
        private readonly List<string> SelectedReasonsList = new List<string>();
        private string _HeaderLabel = string.Empty;
        private string _BodyLabel = string.Empty;
        private string _AddBodyLabel = string.Empty;
        private string _Comments = string.Empty;

        public string HeaderLabel
        {
            set { SetProperty(ref _HeaderLabel, value); }
            get { return _HeaderLabel; }
        }

        public string BodyLabel
        {
            set { SetProperty(ref _BodyLabel, value); }
            get { return _BodyLabel; }
        }

        public string AddBodyLabel
        {
            set { SetProperty(ref _AddBodyLabel, value); }
            get { return _AddBodyLabel; }
        }

        public List<Reason> ReasonsList
        {
            set { SetProperty(ref _ReasonsList, value); }
            get { return _ReasonsList; }
        }

        public string Comments
        {
            set { SetProperty(ref _Comments, value); }
            get { return _Comments; }
        }

        #region Commands
        private Command SingleCBCommand;
        public Command SingleCheckBoxCommand
        {
            get
            {
                // Created on first read and reused, so every read returns the same command
                // instance.
                return SingleCBCommand ?? (SingleCBCommand = new Command(ExecuteSingleCB));
            }
        }

        private Command _SubmitReasons;
        public Command ClickSubmitReasons
        {
            get { return _SubmitReasons ?? (_SubmitReasons = new Command(async () => await ExecuteClickSubmitReasons())); }
        }
        #endregion

        public CancellationPopUpViewModel(
            INavigation navigation,
            CancellationReasonPopUp cancellationReasonPopUp, CancellationReasonsModel cancellationReasonsModel)
        {
            navigationRef = navigation;
            cancellationReasonPopUpRef = cancellationReasonPopUp;
            ShowDummyBackButton = true;
            SetReasons(cancellationReasonsModel);
        }

        /// <summary>
        /// Sets the fixed header and body texts and binds the reasons that came with the model.
        /// </summary>
        private void SetReasons(CancellationReasonsModel cancellationReasonsModel)
        {
            HeaderLabel = "Before you go, would you mind letting us know why?";
            BodyLabel = "Your feedback helps us serve you better.";
            ReasonsList = cancellationReasonsModel.Data.Reasons;
        }

        void ExecuteSingleCB(object obj)
        {
            var item = (Reason)obj;
            // The image file name is the checked state: "UnCheck.png" means unticked, and anything
            // else counts as ticked. Ticking adds the id and unticking removes it, and the
            // Contains checks keep the list free of duplicates if the same item fires twice.
            if (item.SingleChoiceImg.File.Equals("UnCheck.png"))
            {
                item.SingleChoiceImg = "Check.png";
                if (!SelectedReasonsList.Contains(item.ReasonId))
                {
                    SelectedReasonsList.Add(item.ReasonId);
                }
            }
            else
            {
                item.SingleChoiceImg = "UnCheck.png";
                if (SelectedReasonsList.Contains(item.ReasonId))
                {
                    SelectedReasonsList.Remove(item.ReasonId);
                }
            }
        }

        async Task ExecuteClickSubmitReasons()
        {
            // An empty selection never reaches the submit step; the user gets an alert instead.
            if (SelectedReasonsList.Count > 0)
            {
                foreach (var reason in SelectedReasonsList)
                {
                    // Reason id "8" is the only one that also needs a comment; if it is selected
                    // and Comments is null or empty, an alert is shown and nothing is sent.
                    if (reason.Equals("8"))
                    {
                        if (string.IsNullOrEmpty(Comments))
                        {
                            await cancellationReasonPopUpRef.DisplayAlert("", "Please enter your comments in the comment box.", "OK");
                            return;
                        }
                    }
                }
                // For example, ticking id 3 and then id 8 gives "3,8".
                var reasons = string.Join(",", SelectedReasonsList);
                await ExecuteSubmitReasons(reasons);
            }
            else
            {
                await cancellationReasonPopUpRef.DisplayAlert("", "Please select at least one reason.", "OK");
            }
        }

        async Task ExecuteSubmitReasons(string reasons)
        {
            try
            {
                // When offline, nothing is sent, no message is shown and the pop-up stays open.
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    SubmitCancellationReasonsModel submitCancellationReasonsModel = new SubmitCancellationReasonsModel()
                    {
                        CustomerId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                        Reasons = reasons,
                        Comments = Comments
                    };

                    // The model is both the sender and the payload, and subscribers to
                    // "ReasonsAndComment" for this sender type receive it before the pop-up is
                    // popped.
                    MessagingCenter.Send(submitCancellationReasonsModel, "ReasonsAndComment");

                    await cancellationReasonPopUpRef.Navigation.PopModalAsync();
                }
            }
            catch (Exception ex)
            {
                // Any exception while building, sending or closing shows a generic retry alert and
                // is reported to App Center, tagged with the file and method names.
                await cancellationReasonPopUpRef.DisplayAlert("", "There was some problem. Please try again", "OK");
                Crashes.TrackError(ex, new Dictionary<string, string> { { "Filename", "CancellationPopUpViewModel.cs" }, { "Where", "ExecuteSubmitReasons()" } });
            }
        }
    }
}
