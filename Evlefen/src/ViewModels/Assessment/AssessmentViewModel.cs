/*
 * Runs a question-by-question assessment: it fetches each question from the service module, shows
 * its answers, records the user's choices in AnswerList, and submits them to get the next
 * question. Radio questions submit as soon as an option is tapped. Checkbox questions collect
 * answers until Next is pressed, unless the exclusive "z" option is chosen, which submits at once.
 * CheckAnswerList runs after every change to AnswerList and sets EnableNextButton. QuestionId,
 * IsLastQuestion and IsNavigatingBack are set on each load and steer later taps, back navigation
 * and whether a submit loads another question or pushes the medications page.
 */
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.DependencyInjection;
using Evlefen.Helpers;
using Evlefen.Views.Assessment;
using Evlefen.Views.Medications;
using Xamarin.Essentials;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Evlefen.ViewModels.Assessment
{
    public class AssessmentViewModel : BaseViewModel
    {
        INavigation navigation;
        AssessmentPage _AssessmentPage;
        string _QuestionText;
        string _SubmitApiTime;
        string _GetApiTime;
        int _QuestionId;
        ObservableCollection<AnswerOption> _answerOptions;
        Command _CheckBoxClicked;
        Command _RadioClicked;
        /// <summary>
        /// Answers picked for the question on screen; the one instance is cleared and refilled for
        /// every question and is never replaced.
        /// </summary>
        ObservableCollection<Answer> AnswerList;
        float _SetProgress;
        bool _EnableNextButton;
        bool _IsCheckBox;
        bool _IsRadioButton;
        bool _IsChecked;
        bool IsCheckedOnce;
        Command _ClickWhyWeAsk;
        bool _IsCheckBoxEnabled;
        /// <summary>
        /// Copied from each loaded question; when true, a successful submit pushes the medications
        /// page instead of loading another question.
        /// </summary>
        bool IsLastQuestion;
        /// <summary>
        /// True after a back load; ResetOtherOptions then clears radio options that came back
        /// already checked.
        /// </summary>
        bool IsNavigatingBack;
        /// <summary>
        /// Holds the current question's advice text until the "Why we ask" popup is opened.
        /// </summary>
        string _WhyWeAskText;
        Command _OpenAnswerInfoPopUp;
        bool _ShowWhyWeAskHeading;
        Command NextBtnCommand;

        public string SubmitApiTime
        {
            get => _SubmitApiTime;
            set => SetProperty(ref _SubmitApiTime, value);
        }
        public string GetApiTime
        {
            get => _GetApiTime;
            set => SetProperty(ref _GetApiTime, value);
        }
        public string QuestionText
        {
            get => _QuestionText;
            set => SetProperty(ref _QuestionText, value);
        }
        public int QuestionId
        {
            get => _QuestionId;
            set => SetProperty(ref _QuestionId, value);
        }
        public ObservableCollection<AnswerOption> AnswersOptions
        {
            get => _answerOptions;
            set => SetProperty(ref _answerOptions, value);
        }
        public Command NextCommand
        {
            // Built on first read and reused; the parameter passed in is ignored by
            // ExecuteNextCommand.
            get => NextBtnCommand ?? (NextBtnCommand = new Command(async (y) => await ExecuteNextCommand(y)));
        }
        public Command RadioClicked
        {
            get => _RadioClicked ?? (_RadioClicked = new Command(async (x) => await ExecuteRadioClicked(x)));
            set => _RadioClicked = value;
        }
        public Command CheckBoxClicked
        {
            get => _CheckBoxClicked ?? (_CheckBoxClicked = new Command(async (x) => await ExecuteCheckBoxClicked(x)));
            set => _CheckBoxClicked = value;
        }
        public bool IsCheckBox
        {
            get => _IsCheckBox;
            set => SetProperty(ref _IsCheckBox, value);
        }
        public bool IsRadioButton
        {
            get => _IsRadioButton;
            set => SetProperty(ref _IsRadioButton, value);
        }
        public float SetProgress
        {
            get => _SetProgress;
            set => SetProperty(ref _SetProgress, value);
        }

        public bool EnableNextButton
        {
            get => _EnableNextButton;
            set => SetProperty(ref _EnableNextButton, value);
        }

        public ICommand ClickAssessmentBack
        {
            get
            {
                // A new Command is built on every read of this property.
                return new Command(async () => await NavigateBack());
            }
        }

        public bool IsChecked
        {
            get => _IsChecked;
            set => SetProperty(ref _IsChecked, value);
        }
        public Command ClickWhyWeAsk
        {
            get => _ClickWhyWeAsk ?? (_ClickWhyWeAsk = new Command((x) => ExecuteShowWhyWeAskPopup(x)));
            set => _ClickWhyWeAsk = value;
        }
        public bool IsCheckBoxEnabled
        {
            get => _IsCheckBoxEnabled;
            set => SetProperty(ref _IsCheckBoxEnabled, value);
        }
        public Command OpenAnswerInfoPopUp
        {
            get => _OpenAnswerInfoPopUp ?? (_OpenAnswerInfoPopUp = new Command((x) => ExecuteOpenAnswerInfoPopUp(x)));
            set => _OpenAnswerInfoPopUp = value;
        }
        public bool ShowWhyWeAskHeading
        {
            get => _ShowWhyWeAskHeading;
            set => SetProperty(ref _ShowWhyWeAskHeading, value);
        }

        /// <summary>
        /// The page is kept for alerts and navigation; its own Navigation is used rather than the
        /// injected one.
        /// </summary>
        public AssessmentViewModel(INavigation navigation, AssessmentPage assessmentPage)
        {
            this.navigation = navigation;
            _AssessmentPage = assessmentPage;
            AnswerList = new ObservableCollection<Answer>();
        }

        /// <summary>
        /// Loads a question and resets the view state for it: text, answer options, progress, popup
        /// label, input type and, when going back, the rebuilt answer list. Offline or on an
        /// exception it shows an alert and returns what it has, which is an empty model when
        /// offline.
        /// </summary>
        internal async Task<AssessmentModel> GetAdvisorQuestions(string questionId, string gender, string age, bool shouldNavigateBack)
        {
            AssessmentModel responseContent = new AssessmentModel();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    responseContent = await IocHelper.Resolve<IServiceModule>().GetAssessmentQuestions(questionId, gender, age, shouldNavigateBack);
                    IsLastQuestion = responseContent.QuestionModel.LastQuestion;
                    IsCheckBoxEnabled = true;
                    IsNavigatingBack = shouldNavigateBack;
                    // Must be set before SetAnswers, which filters options by QuestionId.
                    QuestionId = responseContent.QuestionModel.QuestionId;
                    // The question is shown as HTML, so its description is wrapped in a styled
                    // body element.
                    QuestionText = "<body style=\"font-family:OpenSansBold; font-size:18px; color:#12284C; line-height: 1.5; text-align: center;\">" + responseContent.QuestionModel.QuestionDesc + "</body>";
                    SetAnswers(gender.Trim(), age.Trim(), new ObservableCollection<AnswerOption>(responseContent.QuestionModel.AnswerOptions));
                    // CurrentSequence and TotalCount are floats, so 3 of 10 gives 0.3.
                    SetProgress = responseContent.QuestionModel.CurrentSequence / responseContent.QuestionModel.TotalCount;

                    // A blank or missing advice string hides the label; otherwise the text is kept
                    // for ExecuteShowWhyWeAskPopup.
                    if (!string.IsNullOrWhiteSpace(responseContent.QuestionModel.SageAdvise))
                    {
                        ShowWhyWeAskLabel = true;
                        _WhyWeAskText = responseContent.QuestionModel.SageAdvise;
                    }
                    else
                    {
                        ShowWhyWeAskLabel = false;
                    }

                    // Exact, case-sensitive match; any other input type is shown as radio buttons.
                    if (responseContent.QuestionModel.QuestionInputType.Equals("CHECKBOX"))
                    {
                        IsCheckBox = true;
                        IsRadioButton = false;
                    }
                    else
                    {
                        IsCheckBox = false;
                        IsRadioButton = true;
                    }

                    // On a back load the server's AnswerChecked flags are the only record of
                    // earlier choices, so AnswerList is rebuilt from them and the Next button is
                    // re-evaluated.
                    if (IsNavigatingBack)
                    {
                        AnswerList.Clear();
                        foreach (var item in AnswersOptions)
                        {
                            if (item.AnswerChecked)
                            {
                                // ActualAnswer is the character at trimmed length minus one of the
                                // untrimmed id; for "ab " the trimmed length is 2, giving index 1,
                                // "b".
                                Answer answer = new Answer()
                                {
                                    QuestionAnswerId = item.AnswerId.Trim(),
                                    ActualAnswer = item.AnswerId[item.AnswerId.Trim().Length - 1].ToString()
                                };

                                AnswerList.Add(answer);
                            }
                        }

                        await CheckAnswerList(AnswerList);
                    }

                    // Screen name is "advisor/" plus the question's analytics tag.
                    IocHelper.Resolve<IAnalytics>().TrackScreen("advisor/" + responseContent.QuestionModel.AnalyticsTag);
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string> 
                    {
                        { "Filename", "AssessmentViewModel.cs" },
                        { "Where", "GetAdvisorQuestions()" },
                    });
                    await _AssessmentPage.DisplayAlert("", strings.ProblemInSync, "OK");
                }
            }
            else
            {
                await _AssessmentPage.DisplayAlert("Alert", strings.LostInternet, "OK");
            }

            IsCheckedOnce = false;

            return responseContent;
        }

        /// <summary>
        /// Removes answer options that do not apply to the user's gender and age; only question
        /// 1077 is filtered, and every other question gets its options unchanged.
        /// </summary>
        void SetAnswers(string gender, string age, ObservableCollection<AnswerOption> answerOptions)
        {
            try
            {
                if (QuestionId == 1077)
                {
                    // A non-numeric age throws here; the catch logs it and AnswersOptions then
                    // keeps the previous question's options.
                    int evlefen_age = Convert.ToInt32(age);
                    if (gender.Equals("M"))
                    {
                        // Gender "M" (case-sensitive) aged 18 to 54 loses C, H and G; a male aged
                        // 30 sees neither of the three.
                        if (evlefen_age > 17 && evlefen_age < 55)
                        {
                            foreach(var option in new ObservableCollection<string>
                            {
                                "C",
                                "H",
                                "G",
                            })
                            {
                                // A missing value yields null from FirstOrDefault, and removing
                                // null just returns false, so absent options are skipped.
                                answerOptions.Remove(answerOptions.Where(item => item.AnswerValue.Equals(option)).FirstOrDefault());
                            }


                        }
                        // Males 55 and over lose only H and G; males under 18 keep every option.
                        if (evlefen_age > 54)
                        {
                            foreach (var option in new ObservableCollection<string>
                            {
                                "H",
                                "G"
                            })
                            {
                                answerOptions.Remove(answerOptions.Where(item => item.AnswerValue.Equals(option)).FirstOrDefault());
                            }
                        }
                    }
                    else
                    {
                        // Any gender other than "M" aged 18 to 54 loses only C; other ages keep
                        // all options.
                        if (evlefen_age > 17 && evlefen_age < 55)
                        {
                            foreach (var option in new ObservableCollection<string>
                            {
                                "C"
                            })
                            {
                                answerOptions.Remove(answerOptions.Where(item => item.AnswerValue.Equals(option)).FirstOrDefault());
                            }
                        }
                    }
                }

                // Assigning through the property raises the change notification so the view
                // rebinds the filtered list.
                AnswersOptions = answerOptions;
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    { "Filename", "AssessmentViewModel.cs" },
                    { "Where", "SetAnswers()" },
                });
            }
        }

        /// <summary>
        /// Handles a radio tap: a forbidden answer ends the flow, a pregnancy answer opens the info
        /// popup, and any other answer is submitted straight away.
        /// </summary>
        async Task ExecuteRadioClicked(object x)
        {
            try
            {
                // Other radios are reset only after a back load, when options may arrive already
                // checked.
                ResetOtherOptions("Radio");
                AnswerOption selectedOption = (AnswerOption)x;
                selectedOption.RadioImage = "resource://Evlefen.Images.assessment-radiobutton-checked.svg";

                // Matches when the trimmed AnswerId contains any entry of ForbiddenAnswerOptions
                // as a substring.
                if (Constants.ForbiddenAnswerOptions.Any(selectedOption.AnswerId.Trim().Contains))
                {
                    // Clears the stored customer, promo code, signup data and started flag, then
                    // returns to the root page.
                    DependencyService.Get<ISettingsService>().RemoveValue("CustomerID");
                    DependencyService.Get<ISettingsService>().RemoveValue("AppPromocode");
                    DependencyService.Get<ISettingsService>().RemoveValue("SignupData");
                    DependencyService.Get<ISettingsService>().RemoveValue("HasStartedAssessment");
                    DependencyService.Get<ISettingsService>().Save();

                    await _AssessmentPage.Navigation.PopToRootAsync();
                }
                else
                {
                    // Uses the same substring test against PregnantAnswerOptions.
                    if (Constants.PregnantAnswerOptions.Any(selectedOption.AnswerId.Trim().Contains))
                    {
                        ShowWhyWeAsk = true;
                        ShowWhyWeAskHeading = true;
                        WhyWeAskTitle = "Pregnant or nursing";
                        WhyWeAskText = "Your health and wellness is of the utmost importance to us. For this reason, please continue the assessment from our website as we are still building a full prenatal and postnatal app experience.";
                        // This button text is what ExecuteCloseWhyWeAskPopup matches to open the
                        // browser.
                        WhyWeAskSingleButtonText = "OPEN EVLEFEN IN BROWSER";

                        // The tap is undone visually, since no answer is recorded or submitted.
                        selectedOption.RadioImage = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
                    }
                    else
                    {
                        Answer answer = new Answer()
                        {
                            QuestionAnswerId = selectedOption.AnswerId.Trim(),
                            ActualAnswer = selectedOption.AnswerId[selectedOption.AnswerId.Trim().Length - 1].ToString()
                        };
                        // A radio question has one answer, so the list is replaced, not appended
                        // to.
                        AnswerList.Clear();
                        AnswerList.Add(answer);
                        // A copy is sent, so clearing AnswerList inside SubmitAdvisorQuestions
                        // does not empty the request.
                        await SubmitAdvisorQuestions(AnswerList.ToList());
                        // After a successful non-final submit AnswerList is empty, so this
                        // disables Next for the new question; if the submit failed the one answer
                        // remains and Next is enabled.
                        await CheckAnswerList(AnswerList);
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    { "Filename", "AssessmentViewModel.cs" },
                    { "Where", "ExecuteRadioClicked()" },
                });
            }
        }

        /// <summary>
        /// Unchecks every option and resets its image; "Radio" acts only during a back load,
        /// "Checkbox" always, and any other type does nothing.
        /// </summary>
        void ResetOtherOptions(string type)
        {
            if (IsNavigatingBack && type.Equals("Radio"))
            {
                foreach (AnswerOption option in AnswersOptions)
                {
                    option.AnswerChecked = false;
                    option.RadioImage = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
                }
            }
            else if (type.Equals("Checkbox"))
            {
                foreach (AnswerOption option in AnswersOptions)
                {
                    option.AnswerChecked = false;
                    option.CheckBoxImage = "resource://Evlefen.Images.assessment-checkbox-unchecked.svg";

                }
            }
        }

        /// <summary>
        /// Handles a checkbox tap by toggling the answer in AnswerList. The "z" option is exclusive
        /// and submits immediately when it is selected.
        /// </summary>
        async Task ExecuteCheckBoxClicked(object obj)
        {
            try
            {
                AnswerOption selectedOption = (AnswerOption)obj;

                Answer answer = new Answer()
                {
                    QuestionAnswerId = selectedOption.AnswerId.Trim(),
                    ActualAnswer = selectedOption.AnswerId[selectedOption.AnswerId.Trim().Length - 1].ToString()
                };

                // The value comparison is culture-aware and ignores case, so "Z" counts too.
                if (selectedOption.AnswerValue.Equals("z", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Choosing "z" when it is not already picked drops every other answer and
                    // unchecks all boxes first.
                    if (!AnswerList.Any(item => item.QuestionAnswerId == answer.QuestionAnswerId))
                    {
                        AnswerList.Clear();
                        ResetOtherOptions("Checkbox");
                    }
                    // CheckIfAnswerExists returns false when it added "z", which triggers the
                    // submit; unchecking "z" returns true and submits nothing.
                    if(!CheckIfAnswerExists(answer, selectedOption))
                        await SubmitAdvisorQuestions(AnswerList.ToList());
                }
                else
                {
                    // Non-"z" options only toggle; they are sent later by the Next command.
                    CheckIfAnswerExists(answer, selectedOption);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    { "Filename", "AssessmentViewModel.cs" },
                    { "Where", "ExecuteCheckBoxClicked()" },
                });
            }

            // Runs even after a caught exception, so the Next button always reflects the list.
            await CheckAnswerList(AnswerList);
        }

        /// <summary>
        /// Toggles one checkbox answer in AnswerList. Returns true only when it removed an existing
        /// answer; returns false when it added one, when question 1078 already has three, or on
        /// error.
        /// </summary>
        bool CheckIfAnswerExists(Answer answer, AnswerOption selectedOption)
        {
            try
            {
                // Answers are matched by their trimmed QuestionAnswerId.
                if (AnswerList.Any(item => item.QuestionAnswerId == answer.QuestionAnswerId))
                {
                    Answer answerItem = AnswerList.First(e => e.QuestionAnswerId == answer.QuestionAnswerId);
                    AnswerList.Remove(answerItem);

                    selectedOption.AnswerChecked = false;
                    selectedOption.CheckBoxImage = "resource://Evlefen.Images.assessment-checkbox-unchecked.svg";
                    return true;
                }
                else
                {
                    // FirstOrDefault gives null when no "z" answer exists, and Contains(null) is
                    // then false, so this branch runs only when "z" is selected.
                    if (AnswerList.Contains(AnswerList.Where(b => b.ActualAnswer.Equals("z", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault()))
                    {
                        Answer answerItem = AnswerList.First(e => e.ActualAnswer.Equals("z", StringComparison.CurrentCultureIgnoreCase));
                        AnswerList.Remove(answerItem);

                        // Picking a normal option while "z" is selected drops "z" and unchecks
                        // every box; the tapped option is re-checked just below.
                        ResetOtherOptions("Checkbox");
                    }

                    // Question 1078 takes at most three answers; with three selected, a fourth tap
                    // changes nothing and returns false.
                    if (!(QuestionId == 1078 && AnswerList.Count == 3))
                    {
                        selectedOption.CheckBoxImage = "resource://Evlefen.Images.assessment-checkbox-checked.svg";
                        AnswerList.Add(answer);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    { "Filename", "AssessmentViewModel.cs" },
                    { "Where", "CheckIfAnswerExists()" },
                });
                return false;
            }

            // Reached only when the 1078 cap refused the answer.
            return false;
        }

        /// <summary>
        /// Sets EnableNextButton from the answers: none disables it, question 1078 has its own
        /// limit, and any other question with at least one answer enables it.
        /// </summary>
        async Task CheckAnswerList(ObservableCollection<Answer> answerList)
        {
            if (answerList.Count == 0)
            {
                EnableNextButton = false;
            }
            else if (QuestionId == 1078)
            {
                // The cap in CheckIfAnswerExists stops additions at three, so a longer list arises
                // only from the back-navigation rebuild.
                if (answerList.Count <= 3)
                {
                    EnableNextButton = true;
                }
                else
                {
                    // More than three answers are still accepted when one of them is "z".
                    if (answerList.Contains(answerList.Where(x => x.ActualAnswer.Equals("z", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault()))
                    {
                        EnableNextButton = true;
                    }
                    else
                    {
                        EnableNextButton = false;
                        // Otherwise Next stays disabled and the user is told the three-concern
                        // limit.
                        await _AssessmentPage.DisplayAlert("", "Sorry, you can select a maximum of 3 concerns only. Thank you!", "OK");
                    }
                }
            }
            else
            {
                EnableNextButton = true;
            }

            IsCheckedOnce = false;
        }

        async Task ExecuteNextCommand(object obj)
        {
            // Disabled before submitting so a repeated tap cannot resend; loading the next question
            // clears AnswerList anyway.
            EnableNextButton = false;
            await SubmitAdvisorQuestions(AnswerList.ToList());
        }

        /// <summary>
        /// Sends the answers for QuestionId and then either loads the next question or, on the last
        /// one, pushes the medications page. Returns the response only when another question was
        /// loaded; it returns null after the last question, on failure, offline or on an exception.
        /// </summary>
        internal async Task<AnswerResponseModel> SubmitAdvisorQuestions(List<Answer> answers)
        {
            try
            {
                // Connectivity here comes from INetworkService, whereas GetAdvisorQuestions uses
                // Xamarin.Essentials.
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    // Customer ID defaults to an empty string when none is stored; gender comes
                    // from the stored signup data.
                    AnswerRequestModel requestContent = new AnswerRequestModel()
                    {
                        QuestionId = QuestionId.ToString(),
                        Answers = answers,
                        Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                        Chn = 1,
                        Gender = GetSignUpData.Gender
                    };

                    AnswerResponseModel response = await IocHelper.Resolve<IServiceModule>().SubmitAssessmentAnswers(requestContent);
                    if (response.Success)
                    {
                        // IsLastQuestion belongs to the question just answered, so the last answer
                        // goes to the medications page.
                        if (!IsLastQuestion)
                        {
                            // Cleared before loading so the next question starts with no answers.
                            AnswerList.Clear();
                            // The next question id comes from the response's progress, not from
                            // QuestionId plus one.
                            await GetAdvisorQuestions(response.Data.Progress.CurrentQuestion.ToString(), GetSignUpData.Gender, GetSignUpData.Age.ToString(), false);

                            return response;
                        }
                        else
                        {
                            await _AssessmentPage.Navigation.PushAsync(new MedicationsAssessmentPage("4800", false));
                        }
                    }
                    else
                    {
                        await _AssessmentPage.DisplayAlert("", strings.ProblemInSync, "OK");
                    }

                }
                else
                {
                    await _AssessmentPage.DisplayAlert("", strings.LostInternet, "OK");
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    { "Filename", "AssessmentViewModel.cs" },
                    { "Where", "SubmitAdvisorQuestions()" },
                });
            }

            // The final-question path also ends here, so callers get null after the medications
            // page is pushed.
            return null;
        }

        /// <summary>
        /// Question 1077 is treated as the first question, so back leaves the page; for any other
        /// question the current id is reloaded with the back flag set.
        /// </summary>
        public async Task NavigateBack()
        {
            if (QuestionId == 1077)
                await _AssessmentPage.Navigation.PopAsync();
            else
            {
                await GetAdvisorQuestions(QuestionId.ToString(), GetSignUpData.Gender, GetSignUpData.Age.ToString(), true);
                // GetAdvisorQuestions has already set this from its argument; setting it again
                // leaves it true.
                IsNavigatingBack = true;
            }
        }

        /// <summary>
        /// Shows the advice text stored by the last GetAdvisorQuestions call, with the heading
        /// visible.
        /// </summary>
        void ExecuteShowWhyWeAskPopup(object x)
        {
            ShowWhyWeAsk = true;
            ShowWhyWeAskHeading = true;
            WhyWeAskTitle = "Why we ask";
            WhyWeAskText = _WhyWeAskText;
        }

        /// <summary>
        /// Opens the shared popup for an option's extra information, without the heading; options
        /// with blank information do nothing.
        /// </summary>
        void ExecuteOpenAnswerInfoPopUp(object x)
        {
            try
            {
                AnswerOption selectedOption = (AnswerOption)x;

                if (!string.IsNullOrWhiteSpace(selectedOption.AnswerInformation))
                {
                    ShowWhyWeAskHeading = false;
                    ShowWhyWeAsk = true;
                    WhyWeAskSingleButtonText = "GOT IT";
                    WhyWeAskText = selectedOption.AnswerInformation;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    { "Filename", "AssessmentViewModel.cs" },
                    { "Where", "ExecuteOpenAnswerInfoPopUp()" },
                });
            }
        }

        /// <summary>
        /// The argument is the popup's button text. The pregnancy popup's button opens the website
        /// with the customer ID and signs the user out; any other button falls back to the base
        /// close.
        /// </summary>
        public override async void ExecuteCloseWhyWeAskPopup(object x)
        {
            if (((string)x).Equals("OPEN EVLEFEN IN BROWSER"))
            {
                await Browser.OpenAsync("https://www.vitaminadvisor.example/advisor/home.cfm?cid=" + DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty));

                // Clears more stored keys than the forbidden-answer path does, including the
                // accepted-terms flag, then saves and returns to the root page.
                DependencyService.Get<ISettingsService>().RemoveValue("CustomerID");
                DependencyService.Get<ISettingsService>().RemoveValue("IsTermsAndConditionAccepted");
                DependencyService.Get<ISettingsService>().RemoveValue("AppPromocode");
                DependencyService.Get<ISettingsService>().RemoveValue("SignupData");
                DependencyService.Get<ISettingsService>().RemoveValue("HasStartedAssessment");
                DependencyService.Get<ISettingsService>().Save();

                await _AssessmentPage.Navigation.PopToRootAsync();
            }
            else
            {
                base.ExecuteCloseWhyWeAskPopup(x);
            }
        }
    }
}
