/*
 * Backs the questionnaire page for one survey group: it loads the questions, lets the user answer
 * them, validates the required ones and submits the answers. GetSurveyData fetches the sections
 * into _allData, regroups them for the page's list through UpdateListContent and opens the
 * instruction pop-up. The Yes, No and single checkbox commands then write each SectionQuestion's
 * Answer and images in place. SubmitClicked reads those same Answer values back from _allData, so
 * it needs a successful load first. Leaving goes through a confirm dialog in ExecuteBack, which
 * also logs an analytics event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.CheckIn;
using Evlefen.DependencyInjection;
using Evlefen.AnalyticsService;
using Evlefen.Views.Questionnaire;
using Xamarin.Forms;

namespace Evlefen.ViewModels
{
    public class QuestionnaireViewModel : BaseViewModel
    {
        /// <summary>
        /// Set by GetSurveyData from the requested group; submission uses the id passed to
        /// SubmitClicked instead.
        /// </summary>
        private string GroupID = string.Empty;
        QuestionnairePage questionnairePageRef;
        private ObservableCollection<SurveyData> questionHeaderList;
        /// <summary>
        /// Sections from the last successful load; each holds its SectionQuestions, whose Answer
        /// fields the commands edit and submission reads.
        /// </summary>
        private ObservableCollection<Question> _allData;
        /// <summary>
        /// Grouped form of _allData handed to the page's list, rebuilt on each UpdateListContent.
        /// </summary>
        private ObservableCollection<QuestionGroup> _expandedGroups;
        private bool showInformationPopUp;
        /// <summary>
        /// Both view-model images start unticked; ExecuteNo overwrites both.
        /// </summary>
        private FileImageSource _YesCheckBoxImg = "UnCheck.png";
        private FileImageSource _NoCheckBoxImg = "UnCheck.png";
        private Command YesBtnCommand;
        private Command NoBtnCommand;
        private Command SingleCBCommand;
        private string _HeaderInstructions;
        private bool _ShowInstructionsLayout;

        public bool ShowInformationPopUp
        {
            set { SetProperty(ref showInformationPopUp, value); }
            get { return showInformationPopUp; }
        }
        public FileImageSource YesCheckBoxImg
        {
            set { SetProperty(ref _YesCheckBoxImg, value); }
            get { return _YesCheckBoxImg; }
        }

        public FileImageSource NoCheckBoxImg
        {
            set
            {
                SetProperty(ref _NoCheckBoxImg, value);
            }
            get
            {
                return _NoCheckBoxImg;
            }
        }

        public Command YesCommand
        {
            get
            {
                return YesBtnCommand ?? (YesBtnCommand = new Command(ExecuteYes));
            }
        }

        public Command NoCommand
        {
            get
            {
                return NoBtnCommand ?? (NoBtnCommand = new Command(ExecuteNo));
            }
        }

        public Command SingleCheckBoxCommand
        {
            get
            {
                return SingleCBCommand ?? (SingleCBCommand = new Command(ExecuteSingleCB));
            }
        }

        public string HeaderInstructions
        {
            set { SetProperty(ref _HeaderInstructions, value); }
            get { return _HeaderInstructions; }
        }

        public bool ShowInstructionsLayout
        {
            set { SetProperty(ref _ShowInstructionsLayout, value); }
            get { return _ShowInstructionsLayout; }
        }

        public QuestionnaireViewModel(
            INavigation navigation,
            QuestionnairePage questionnairePage)
        {
            questionnairePageRef = questionnairePage;
            navigationRef = navigation;
            ShowBackButton = true;
            BackLogoSource = "resource://Evlefen.Images.arrow-light-blue-back.svg";
            IsHeaderTextVisible = true;
            HeaderText = "Check-ins";
            HeaderTextColor = Color.White;
            // Back goes through the confirmation in ExecuteBack instead of popping straight away.
            ClickBack = new Command(ExecuteBack);
        }

        /// <summary>
        /// Ticks the question's yes image, unticks its no image and stores "YES"; tapping again
        /// leaves the same state.
        /// </summary>
        void ExecuteYes(object obj)
        {
            var question = (SectionQuestion)obj;
            question.YesChoiceImg = "ImgCheckYes.png";
            question.NoChoiceImg = "ImgUnCheckNo.png";
            question.Answer = "YES";
        }

        /// <summary>
        /// Does the same as ExecuteYes for "NO", but the images pass through YesCheckBoxImg and
        /// NoCheckBoxImg, so those shared properties also end up showing the no state.
        /// </summary>
        void ExecuteNo(object obj)
        {
            var question = (SectionQuestion)obj;
            YesCheckBoxImg = "ImgUnCheckYes.png";
            NoCheckBoxImg = "ImgCheckNo.png";
            question.YesChoiceImg = YesCheckBoxImg;
            question.NoChoiceImg = NoCheckBoxImg;
            question.Answer = "NO";
        }

        void ExecuteSingleCB(object obj)
        {
            var item = (SectionQuestion)obj;
            // The image file name holds the state: an unticked item becomes "YES" with a ticked
            // image, and anything else clears Answer to null. A null answer is left out on submit
            // and fails validation if the question is required.
            if (item.SingleChoiceImg.File.Equals("UnCheck.png"))
            {
                item.SingleChoiceImg = "Check.png";
                item.Answer = "YES";
            }
            else
            {
                item.SingleChoiceImg = "UnCheck.png";
                item.Answer = null;
            }
        }

        public ObservableCollection<SurveyData> QuestionHeaderList
        {
            set
            {
                SetProperty(ref questionHeaderList, value);
            }
            get
            {
                return questionHeaderList;
            }
        }

        internal async Task GetSurveyData(string groupID)
        {
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                // The group id is stored only when the device is online.
                GroupID = groupID;
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var response = await IocHelper.Resolve<IServiceModule>().GetSurveyData(groupID);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    DependencyService.Get<IProgressService>().HideProgress();
                    if (response.Success)
                    {
                        // Each Question here is a section with a name and its questions. The whole
                        // set is replaced, so any earlier answers are dropped.
                        _allData = new ObservableCollection<Question>(response.Data.Questions);
                        UpdateListContent();

                        // Data was already read for its Questions, so it is non-null here, and the
                        // information pop-up opens after every successful load.
                        LoadInformationPop(response.Data);
                        // Instructions are shown only when the text is non-empty; otherwise the
                        // layout keeps its previous visibility.
                        if (!string.IsNullOrEmpty(response.Data.Instructions))
                        {
                            ShowInstructionsLayout = true;
                            HeaderInstructions = response.Data.Instructions;
                        }

                    }
                    else
                    {
                        // A failed sync with status OK shows a generic alert and leaves the page.
                        DependencyService.Get<IProgressService>().HideProgress();
                        await questionnairePageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                        await navigationRef.PopAsync();
                    }
                }
                else
                {
                    DependencyService.Get<IProgressService>().HideProgress();
                    // A non-OK response shows its Status text and keeps the page open.
                    await questionnairePageRef.DisplayAlert("", response.Status, strings.OK);
                }
            }
            else
            {
                await questionnairePageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }
        }


        void LoadInformationPop(SurveyData data)
        {
            if (data != null)
            {
                ShowInformationPopUp = true;
                // The page fills the pop-up from data, and the callback it receives hides the
                // pop-up by clearing ShowInformationPopUp.
                questionnairePageRef.SetInstructionPopUpData(data, string.Empty, (obj) =>
                {
                    ShowInformationPopUp = false;
                });
            }
        }

        public void UpdateListContent()
        {
            // Builds one QuestionGroup per section, titled with SectionName and holding that
            // section's questions themselves. For example, two sections with 3 and 2 questions
            // give two groups of 3 and 2.
            _expandedGroups = new ObservableCollection<QuestionGroup>();
            foreach (var section in _allData)
            {
                var group = new QuestionGroup(section.SectionName);
                foreach (var item in section.SectionQuestions)
                {
                    group.Add(item);
                }
                _expandedGroups.Add(group);
            }
            questionnairePageRef.SetListViewData(_expandedGroups);
        }

        internal async Task SubmitClicked(string groupID)
        {
            // Validation runs before the network check, so a missing required answer is reported
            // even when offline.
            var validationMessage = PerformValidation();
            if (validationMessage.Equals(string.Empty))
            {
                var submitDataModel = new SubmitSurveyModel();
                var answerList = new List<Answer>();

                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    submitDataModel.Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    submitDataModel.GroupId = groupID;

                    // Only questions with a non-null Answer are sent, in section and question
                    // order; unticked single checkboxes hold null and are left out.
                    foreach (var section in _allData)
                    {
                        foreach (var ques in section.SectionQuestions)
                        {
                            if (ques.Answer != null)
                            {
                                answerList.Add(new Answer
                                {
                                    QuestionId = ques.QuestionId,
                                    AnswerValue = ques.Answer,
                                });
                            }
                        }
                    }

                    submitDataModel.Answers = answerList;
                    var response = await IocHelper.Resolve<IServiceModule>().SubmitSurveyAsync(submitDataModel);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        if (response.Success)
                        {
                            DependencyService.Get<IProgressService>().HideProgress();
                            await questionnairePageRef.DisplayAlert("", strings.ThankYouSubmitSurvey, strings.OK);
                            // On success the stack returns to its root page, not just to the
                            // previous page.
                            await navigationRef.PopToRootAsync();
                        }
                        else
                        {
                            DependencyService.Get<IProgressService>().HideProgress();
                            // Response code "PE0007" shows the server's own message; any other
                            // code shows the generic sync alert.
                            if (response.Data.ResponseCode.Equals("PE0007"))
                            {
                                await questionnairePageRef.DisplayAlert("", response.Data.ResponseMessage, strings.OK);
                            } 
                            else
                            {
                                await questionnairePageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                            }

                        }
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                        await questionnairePageRef.DisplayAlert("", response.Status, strings.OK);
                    }
                }
                else
                {
                    DependencyService.Get<IProgressService>().HideProgress();
                    await questionnairePageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            else
            {
                DependencyService.Get<IProgressService>().HideProgress();
                await questionnairePageRef.DisplayAlert("", validationMessage, strings.OK);
            }
        }

        /// <summary>
        /// Returns an empty string when every required question has a non-null, non-empty Answer,
        /// and otherwise one fixed message. The loop does not stop early, but the message is the
        /// same however many answers are missing. Questions that are not required are never
        /// checked.
        /// </summary>
        private string PerformValidation()
        {
            string validationString = string.Empty;
            foreach (var data in _allData)
            {
                foreach (var question in data.SectionQuestions)
                {
                    if (question.Required)
                    {
                        if (string.IsNullOrEmpty(question.Answer))
                        {
                            validationString = "Please answer all the questions with *";
                        }
                    }
                }
            }
            return validationString;
        }

        /// <summary>
        /// Only a Yes in the confirm dialog logs the quit event and pops the page; No leaves the
        /// page as it was.
        /// </summary>
        internal async void ExecuteBack()
        {
            if (await questionnairePageRef.DisplayAlert("Alert", "Are you sure you want to quit this questionnaire?", "Yes", "No"))
            {
                var analytics = IocHelper.Resolve<IAnalytics>();
                analytics.LogEvent("Questionnaire Page", "Quit Questionnaire", "User Actions/Clicks");
                await navigationRef.PopAsync();

            }
        }
    }
}
