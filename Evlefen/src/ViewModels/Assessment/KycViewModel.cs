/*
 * Runs a multi-step sign-up questionnaire on a single page by toggling Show* flags that choose
 * which step view is visible. The steps are name, sex, birth date and email. NavigatePages and
 * NavigateBack read those flags in a fixed if/else order and switch to the neighbouring step. They
 * set EnableNextButton from whether the target step already has a value. The email step checks
 * connectivity and format, then asks the service whether an advisor already exists for that email.
 * SubmitKycDetails then registers the customer and saves the result in settings, and the popup
 * buttons from that check decide where the app goes next.
 */
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.DependencyInjection;
using Evlefen.Views;
using Evlefen.Views.Assessment;
using Evlefen.Views.Recommendations;
using Evlefen.Views.Welcome;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Assessment
{
    public class KycViewModel : BaseViewModel
    {
        private readonly KycPage _KycPage;
        /// <summary>
        /// Starts true, so the page opens on the name step. Both navigation methods act on the
        /// first true flag in their if/else chain, so the steps rely on one flag being true at a
        /// time.
        /// </summary>
        private bool _ShowNameView = true;
        private bool _ShowNiceToMeetView;
        private bool _ShowSexView;
        private bool _ShowBirthdayView;
        private bool _ShowWeightView;
        private bool _ShowHeightView;
        private bool _ShowEmailView;
        private string _CustomerName;
        private string _Gender;
        /// <summary>
        /// Both radio images start unchecked. ExecuteCheckBoxClicked swaps in the checked image for
        /// the chosen sex.
        /// </summary>
        private string _FemaleRadioImage = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
        private string _MaleRadioImage = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
        private DateTime _MinimumBirthDate;
        /// <summary>
        /// Initial value shown by the birth date picker. Its year and full date both go into the
        /// signup request.
        /// </summary>
        private DateTime _BirthDate = new DateTime(1980, 01, 01);
        /// <summary>
        /// Holds the latest allowed birth date as text. SetMinimumBirthDate fills it when the
        /// birthday step opens.
        /// </summary>
        private string _MaxBirthDate;
        private string _CustomerWeight;
        private string _CustomerHeight;
        private string _CustomerDisplayHeight;
        private string _CustomerEmail;
        private bool _ShowAlertMessage;
        private bool _IsFemaleChecked;
        private bool _IsMaleChecked;
        private bool _EnableNextButton;
        /// <summary>
        /// Question id to resume the questionnaire from. It is filled only when the advisor check
        /// returns one.
        /// </summary>
        private int _MaxQuestionId;

        private Command _ClickWhyWeAsk;
        /// <summary>
        /// Hides the base-class member of the same name. A new Command is built on every read, and
        /// each run calls NavigatePages with the backward direction, which only calls NavigateBack.
        /// </summary>
        public new ICommand ClickStaticAssessmentBack
        {
            get
            {
                return new Command(async () =>
                {
                    await NavigatePages("Backward");
                });
            }
        }
        public ICommand ShowNext
        {
            get
            {
                return new Command(async () =>
                {
                    await NavigatePages("Forward");
                });
            }
        }
        public string CustomerName
        {
            get { return _CustomerName; }
            set
            {
                SetProperty(ref _CustomerName, value);
                OnPropertyChanged(nameof(CustomerName));
            }
        }
        public string Gender { get => _Gender; set => SetProperty(ref _Gender, value); }
        public DateTime MinimumBirthDate { get => _MinimumBirthDate; set => SetProperty(ref _MinimumBirthDate, value); }
        public string MaxBirthDate { get => _MaxBirthDate; set => SetProperty(ref _MaxBirthDate, value); }
        public DateTime BirthDate { get => _BirthDate; set => SetProperty(ref _BirthDate, value); }
        public string CustomerWeight { get => _CustomerWeight; set => SetProperty(ref _CustomerWeight, value); }
        public string CustomerHeight { get => _CustomerHeight; set => SetProperty(ref _CustomerHeight, value); }
        public string CustomerDisplayHeight { get => _CustomerDisplayHeight; set => SetProperty(ref _CustomerDisplayHeight, value); }

        public string CustomerEmail
        {
            get => _CustomerEmail; set => SetProperty(ref _CustomerEmail, value);
        }

        public bool ShowNameView
        {
            get => _ShowNameView; set => SetProperty(ref _ShowNameView, value);
        }

        public bool ShowNiceToMeetView
        {
            get => _ShowNiceToMeetView; set => SetProperty(ref _ShowNiceToMeetView, value);
        }

        public bool ShowSexView
        {
            get => _ShowSexView; set => SetProperty(ref _ShowSexView, value);
        }
        public bool ShowBirthdayView
        {
            get => _ShowBirthdayView; set => SetProperty(ref _ShowBirthdayView, value);
        }
        public bool ShowWeightView
        {
            get => _ShowWeightView; set => SetProperty(ref _ShowWeightView, value);
        }
        public bool ShowHeightView
        {
            get => _ShowHeightView; set => SetProperty(ref _ShowHeightView, value);
        }
        public bool ShowEmailView
        {
            get => _ShowEmailView; set => SetProperty(ref _ShowEmailView, value);
        }

        public bool ShowAlertMessage { get => _ShowAlertMessage; set => SetProperty(ref _ShowAlertMessage, value); }


        public bool IsFemaleChecked { get => _IsFemaleChecked; set => SetProperty(ref _IsFemaleChecked, value); }
        public bool IsMaleChecked { get => _IsMaleChecked; set => SetProperty(ref _IsMaleChecked, value); }
        public bool EnableNextButton { get => _EnableNextButton; set => SetProperty(ref _EnableNextButton, value); }
        private Command NameTextChangedCommand;
        public Command NameTextChanged
        {
            get
            {
                // The command is created on first read and cached, so the view keeps one instance.
                // The weight, height, email, checkbox and why-we-ask commands follow the same
                // pattern.
                return this.NameTextChangedCommand ?? (this.NameTextChangedCommand = new Command(param => this.ExecuteNameTextChanged(param)));
            }
        }
        private Command WeightTextChangedCommand;
        public Command WeightTextChanged
        {
            get
            {
                return this.WeightTextChangedCommand ?? (this.WeightTextChangedCommand = new Command(param => this.ExecuteWeightTextChanged(param)));
            }
        }

        private Command HeightSliderValueChangedCommand;
        public Command HeightSliderValueChanged
        {
            get
            {
                return this.HeightSliderValueChangedCommand ?? (this.HeightSliderValueChangedCommand = new Command(param => this.ExecuteHeightValueChanged(param)));
            }
        }

        private Command EmailTextChangedCommand;
        public Command EmailTextChanged
        {
            get
            {
                return this.EmailTextChangedCommand ?? (this.EmailTextChangedCommand = new Command(param => this.ExecuteEmailTextChanged(param)));
            }
        }

        private Command _CheckBoxClicked;

        public Command CheckBoxClicked
        {
            get => _CheckBoxClicked ?? (_CheckBoxClicked = new Command(async (x) => await ExecuteCheckBoxClicked(x))); set
            {
                _CheckBoxClicked = value;
                OnPropertyChanged(nameof(CheckBoxClicked));
            }
        }
        public Command ClickWhyWeAsk
        {
            get => _ClickWhyWeAsk ?? (_ClickWhyWeAsk = new Command((x) => ExecuteShowWhyWeAskPopup(x)));
            set
            {
                _ClickWhyWeAsk = value;
            }
        }
        public string FemaleRadioImage { get => _FemaleRadioImage; set => SetProperty(ref _FemaleRadioImage, value); }
        public string MaleRadioImage { get => _MaleRadioImage; set => SetProperty(ref _MaleRadioImage, value); }
        public int MaxQuestionID
        {
            get => _MaxQuestionId; set => SetProperty(ref _MaxQuestionId, value);
        }

        /// <summary>
        /// The page reference is kept for alerts and for pushing and popping pages. navigationRef
        /// is stored for the base class.
        /// </summary>
        public KycViewModel(INavigation navigation, KycPage kycPage)
        {
            navigationRef = navigation;
            this._KycPage = kycPage;
        }

        /// <summary>
        /// Forward moves one step along name, sex, birth date and email. Any direction other than
        /// the exact string "Forward" is treated as back.
        /// </summary>
        private async Task NavigatePages(string direction)
        {
            //Send to Next page
            if (direction.Equals("Forward"))
            {
                if (ShowNameView)
                {
                    // Whitespace-only names are rejected here with the alert, even though the name
                    // text handler enables Next for any non-empty text.
                    if (!string.IsNullOrWhiteSpace(CustomerName))
                    {
                        ShowAlertMessage = false;
                        ShowNameView = false;
                        ShowSexView = true;
                        // Next stays disabled on the sex step until a sex is chosen. If the user
                        // returns after choosing, Next is enabled at once.
                        if (string.IsNullOrWhiteSpace(Gender))
                        {
                            EnableNextButton = false;
                        }
                        else
                        {
                            EnableNextButton = true;
                        }
                    }
                    else
                    {
                        ShowAlertMessage = true;
                    }
                }
                else if (ShowNiceToMeetView)
                {
                    ShowNiceToMeetView = false;
                    ShowSexView = true;
                    if (string.IsNullOrWhiteSpace(Gender))
                    {
                        EnableNextButton = false;
                    }
                    else
                    {
                        EnableNextButton = true;
                    }

                    IocHelper.Resolve<IAnalytics>().TrackScreen("advisor/GENDER");
                }
                else if (ShowSexView)
                {
                    // The birth date limits are set just before the birthday step shows, so the
                    // upper limit is computed from today's date each time the step opens.
                    SetMinimumBirthDate();
                    ShowSexView = false;
                    ShowBirthdayView = true;
                    IocHelper.Resolve<IAnalytics>().TrackScreen("advisor/DATEOFBIRTH");

                }
                else if (ShowBirthdayView)
                {
                    // After the birth date the flow goes straight to email. Next is enabled there
                    // only if an email was already entered.
                    ShowBirthdayView = false;

                    ShowEmailView = true;
                    if (string.IsNullOrWhiteSpace(CustomerEmail))
                    {
                        EnableNextButton = false;
                    }
                    else
                    {
                        EnableNextButton = true;
                    }

                    IocHelper.Resolve<IAnalytics>().TrackScreen("advisor/EMAIL");

                }
                else if (ShowWeightView)
                {
                    ShowWeightView = false;
                    ShowHeightView = true;
                    EnableNextButton = false;
                }
                else if (ShowHeightView)
                {
                    ShowHeightView = false;
                    ShowEmailView = true;
                }
                else if (ShowEmailView)
                {
                    // The email step needs a connection. Without one, only an alert is shown and
                    // the step stays open.
                    if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                    {
                        //CheckIfEmailValid
                        if (IsValidEmail(CustomerEmail))
                        {
                            // A well-formed email triggers the advisor check, which decides
                            // whether to register directly or show a popup. An invalid one shows
                            // the inline alert, which ExecuteEmailTextChanged clears on the next
                            // edit.
                            await CheckIfAdvisorAlreadyTaken(CustomerEmail);
                        }
                        else
                        {
                            ShowAlertMessage = true;
                        }
                    }
                    else
                    {
                        await _KycPage.DisplayAlert("", strings.LostInternet, "OK");
                    }
                }
            }
            else
            //Back to Previous Page
            {
                await NavigateBack();
            }
        }

        /// <summary>
        /// Sends the current CustomerEmail and Gender to the advisor check service and acts on the
        /// pair of Success and TakenAdvisor flags.
        /// </summary>
        private async Task CheckIfAdvisorAlreadyTaken(string customerEmail)
        {
            try
            {
                var response = await IocHelper.Resolve<IServiceModule>().AdvisorCheckAsync(CustomerEmail, Gender);
                // Not successful and not taken means a new customer, so it registers and opens the
                // questionnaire directly.
                if (!response.Success && !response.AdvisorCheckData.TakenAdvisor)
                {
                    await SubmitKycDetails(true);

                }
                else if (response.Success && response.AdvisorCheckData.TakenAdvisor)
                {
                    // RedirectWeb shows a single-button popup. ExecuteCloseWhyWeAskPopup matches
                    // that button's label to hand the user over to the website.
                    if (response.AdvisorCheckData.RedirectWeb)
                    {
                        ShowWhyWeAsk = true;
                        WhyWeAskText = "Your health and wellness is of the utmost importance to us. For this reason, please continue the assessment from our website as we are still building a full app experience.";
                        WhyWeAskTitle = response.AdvisorCheckData.Title;
                        ShowWhyWeAskYesNo = false;
                        ShowGotIt = true;
                        WhyWeAskSingleButtonText = "OPEN EVLEFEN IN BROWSER";
                    }
                    else
                    {
                        //display popup
                        ShowWhyWeAsk = true;
                        // Otherwise the popup shows the server's message and its own yes and no
                        // labels. The tapped label comes back through AdvisorCheckButtonTapped.
                        WhyWeAskText = response.AdvisorCheckData.Message;
                        WhyWeAskTitle = response.AdvisorCheckData.Title;
                        WhyWeAskNoButton = response.AdvisorCheckData.NoButton;
                        WhyWeAskYesButton = response.AdvisorCheckData.YesButton;
                        ShowWhyWeAskYesNo = true;
                        // MaxQuestionID keeps its previous value when the response has none. The
                        // Continue Previous Assessment button reads it.
                        if (response.AdvisorCheckData.MaxQuestionId.HasValue)
                        {
                            MaxQuestionID = response.AdvisorCheckData.MaxQuestionId.Value;
                        }
                        ShowGotIt = false;

                    }
                }
                else
                {
                    // Any other combination, such as success without a taken advisor, is reported
                    // as a sync problem.
                    await _KycPage.DisplayAlert("", strings.ProblemInSync, "OK");
                }

                // The goal is tracked after every branch that returns normally, but not when an
                // exception is thrown.
                IocHelper.Resolve<IAnalytics>().TrackGoal("Assessment Email Submit", "advisor/EMAIL");
            }
            catch (Exception ex)
            {
                // Failures are sent to crash reporting with the file and method name, and the
                // exception message is shown to the user.
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "Filename", "KycViewModel.cs" },
                    { "Where","CheckIfAdvisorAlreadyTaken()" }
                });
                await _KycPage.DisplayAlert("", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Registers the customer with the four fixed KYC answers. On success it stores the
        /// customer id, signup data and started flag. GoToAssessmentPage controls whether this
        /// method opens the questionnaire itself. Returns whether the signup succeeded.
        /// </summary>
        private async Task<bool> SubmitKycDetails(bool GoToAssessmentPage)
        {
            try
            {
                // The progress indicator is hidden on both the normal and the exception path
                // before the method returns.
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                // Each answer uses the same number for question id and answer id. The birth year
                // is sent as text, and the last two answers are fixed at "0".
                var dataset = new List<Dataset>();
                dataset.Add(new Dataset
                {
                    Answer = Gender,
                    QuestionAnswerId = 1020,
                    QuestionId = 1020,
                });
                dataset.Add(new Dataset
                {
                    Answer = BirthDate.Year.ToString(),
                    QuestionAnswerId = 1030,
                    QuestionId = 1030
                });
                dataset.Add(new Dataset
                {
                    Answer = "0",
                    QuestionAnswerId = 1040,
                    QuestionId = 1040
                });
                dataset.Add(new Dataset
                {
                    Answer = "0",
                    QuestionAnswerId = 1050,
                    QuestionId = 1050
                });

                // Age is the year difference, minus one if this year's birthday is still ahead.
                // With a birthday in June and today in March, a 44-year difference becomes 43. Dob
                // uses the eight-digit year-month-day form.
                var signupRequest = new SignupRequestModel
                {
                    FirstName = CustomerName,
                    Gender = Gender,
                    Dob = BirthDate.ToString("yyyyMMdd"),
                    Email = CustomerEmail,
                    SendOffer = false,
                    Dataset = dataset,
                    Age = DateTime.Today.Year - BirthDate.Year - (BirthDate.Date.AddYears(DateTime.Today.Year - BirthDate.Year) > DateTime.Today ? 1 : 0),
                };

                var response = await IocHelper.Resolve<IServiceModule>().SignupUserAsync(signupRequest);

                if (response.Success)
                {
                    // The stored customer id is later appended to the web link in
                    // ExecuteCloseWhyWeAskPopup. SignupData holds the whole request as JSON.
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("CustomerID", response.Data.Cid);
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("SignupData", JsonConvert.SerializeObject(signupRequest));
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("HasStartedAssessment", true);
                    DependencyService.Get<ISettingsService>().Save();

                    // Callers pass false when they navigate elsewhere themselves after a
                    // successful signup.
                    if (GoToAssessmentPage)
                    {
                        await _KycPage.Navigation.PushAsync(new AssessmentPage());
                    }
                }
                else
                {
                    await _KycPage.DisplayAlert("", strings.ProblemInSync, "OK");
                }
                DependencyService.Get<IProgressService>().HideProgress();
                return response.Success;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "Filename", "KycViewModel.cs" },
                    { "Where","SubmitKycDetails()" }
                });
                DependencyService.Get<IProgressService>().HideProgress();
                await _KycPage.DisplayAlert("", strings.ProblemInSync, "OK");
                return false;
            }
        }

        /// <summary>
        /// A new Command is built on every read. The parameter is the label of the tapped popup
        /// button.
        /// </summary>
        public ICommand AdvisorCheckButtonTapped
        {
            get
            {
                return new Command<object>(async (x) =>
                {
                    await ExecuteAdvisorCheckButtonTapped(x);
                });
            }
        }

        /// <summary>
        /// Dispatches on the exact button label. A label matching none of the four cases does
        /// nothing.
        /// </summary>
        private async Task ExecuteAdvisorCheckButtonTapped(object x)
        {
            try
            {
                var button = (string)x;
                // Registration happens first, and the recommendations page opens only if it
                // succeeded.
                if (button.Equals("See Recommendations"))
                {
                    //save we tapped see recommendations
                    if (await SubmitKycDetails(false))
                    {
                        //go to RecommendationsPage
                        await _KycPage.Navigation.PushAsync(new RecommendationPage());
                    }
                    return;
                }
                // Retake Assessment and Continue Assessment both register and then open the
                // questionnaire from its start.
                if (button.Equals("Retake Assessment"))
                {
                    //do new assessment and create kyc
                    await SubmitKycDetails(true);
                    return;
                }
                if (button.Equals("Continue Previous Assessment"))
                {
                    //call kyc and start at MaxQuestionId

                    //save we tapped continue assessment
                    if (await SubmitKycDetails(false))
                    {
                        //go to next question
                        Config.StartingQuestionId = MaxQuestionID;
                        // Config.StartingQuestionId is set before the page is pushed, so the
                        // questionnaire resumes at the question id from the advisor check.
                        await _KycPage.Navigation.PushAsync(new AssessmentPage());
                    }
                    return;
                }
                if (button.Equals("Continue Assessment"))
                {
                    //do new assessment and create kyc
                    await SubmitKycDetails(true);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Errors, including a non-string or null parameter, are only reported to crash
                // reporting. No alert is shown.
                Crashes.TrackError(ex, new Dictionary<string, string> {
                    { "Filename", "KycViewModel.cs" },
                    { "Where","ExecuteAdvisorCheckButtonTapped()" }
                });
            }
        }
        /// <summary>
        /// Sets the picker range. The latest allowed date is today minus 18 years, stored through
        /// DateTime.ToString in the current culture's format. The earliest allowed date is fixed in
        /// 1900.
        /// </summary>
        void SetMinimumBirthDate()
        {
            DateTime today = DateTime.Today;
            DateTime max = today.AddYears(-18);
            MaxBirthDate = max.Date.ToString();
            MinimumBirthDate = new DateTime(1900, 01, 01);
        }

        /// <summary>
        /// Moves one step back, mirroring NavigatePages. From the name step it leaves the page, and
        /// from email it returns to birth date.
        /// </summary>
        public async Task NavigateBack()
        {
            //back to StartPage
            if (ShowNameView)
            {
                // The name step is first, so going back here pops the whole page.
                await _KycPage.Navigation.PopAsync();
            }
            else if (ShowNiceToMeetView)
            {
                ShowNameView = true;
                ShowNiceToMeetView = false;

                IocHelper.Resolve<IAnalytics>().TrackScreen("advisor/NAME");

            }
            else if (ShowSexView)
            {
                ShowNameView = true;
                ShowSexView = false;
            }
            else if (ShowBirthdayView)
            {
                ShowSexView = true;
                ShowBirthdayView = false;

                EnableNextButton = true;

                IocHelper.Resolve<IAnalytics>().TrackScreen("advisor/GENDER");

            }
            else if (ShowWeightView)
            {
                ShowBirthdayView = true;
                ShowWeightView = false;
            }
            else if (ShowHeightView)
            {
                ShowWeightView = true;
                ShowHeightView = false;
            }
            else if (ShowEmailView)
            {
                ShowBirthdayView = true;
                ShowEmailView = false;

                IocHelper.Resolve<IAnalytics>().TrackScreen("advisor/DATEOFBIRTH");

            }
            // Next is enabled after any back move, since the step returned to was already
            // completed.
            EnableNextButton = true;
        }

        /// <summary>
        /// Any label other than "Female" selects "M". Choosing a sex enables Next and advances at
        /// once, so the sex step needs no separate Next press.
        /// </summary>
        private async Task ExecuteCheckBoxClicked(object x)
        {
            if (((string)x).Equals("Female"))
            {
                Gender = "F";
                FemaleRadioImage = "resource://Evlefen.Images.assessment-radiobutton-checked.svg";
                MaleRadioImage = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
            }
            else
            {
                Gender = "M";
                FemaleRadioImage = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
                MaleRadioImage = "resource://Evlefen.Images.assessment-radiobutton-checked.svg";
            }
            EnableNextButton = true;

            await NavigatePages("Forward");
        }

        private void ExecuteNameTextChanged(object obj)
        {
            // Only length is checked, so whitespace enables Next. NavigatePages rejects blank
            // names when Next is pressed.
            if (((TextChangedEventArgs)obj).NewTextValue.Length > 0)
            {
                EnableNextButton = true;
            }
            else
            {
                EnableNextButton = false;
            }
        }

        private void ExecuteWeightTextChanged(object obj)
        {
            if (((TextChangedEventArgs)obj).NewTextValue.Length > 0)
            {
                EnableNextButton = true;
            }
            else
            {
                EnableNextButton = false;
            }
        }

        /// <summary>
        /// Converts the slider value in inches to the stored height and a display text. For
        /// example, 69.4 rounds to 69, giving 5 ft (69/12 floored), 9 in (69 mod 12) and 175 cm (69
        /// × 2.54 = 175.26, rounded), shown as "5 ft 9 in   /  175 cm".
        /// </summary>
        private void ExecuteHeightValueChanged(object obj)
        {
            var height = Math.Round(((ValueChangedEventArgs)obj).NewValue);
            CustomerHeight = height.ToString();
            var feet = Math.Floor(height / 12).ToString();
            var inch = (height % 12).ToString();
            var centimeter = Math.Round(height * 2.54);
            CustomerDisplayHeight = feet + " ft " + inch + " in" + "   / " + " " + centimeter + " cm";
            EnableNextButton = true;
        }

        private void ExecuteEmailTextChanged(object x)
        {
            // Any edit hides the invalid-email alert raised by NavigatePages.
            ShowAlertMessage = false;

            if (((TextChangedEventArgs)x).NewTextValue.Length > 0)
            {
                EnableNextButton = true;
            }
            else
            {
                EnableNextButton = false;
            }
        }

        /// <summary>
        /// Opens the info popup and picks its text by topic key. A null or non-string parameter and
        /// any unknown key get the general text.
        /// </summary>
        private void ExecuteShowWhyWeAskPopup(object x)
        {
            ShowWhyWeAsk = true;
            var info = x as string;
            if (info != null)
            {
                switch (info)
                {
                    case "name":
                        WhyWeAskText = "This helps us tailor your final report. Don’t worry, we never share your evlefenl info.";
                        break;
                    case "sex":
                        WhyWeAskText = "Why do we ask? We base our supplement recommendations on sex at birth to ensure your safety.";
                        break;
                    case "weight":
                        WhyWeAskText = "Understanding this helps us tailor recommendations precisely to your body’s needs.";
                        break;
                    // The email topic opens the privacy policy in the system browser and closes
                    // the popup again instead of showing text.
                    case "email":
                        Device.OpenUri(new Uri("https://www.vitaminadvisor.example/privacy-policy.cfm"));
                        ShowWhyWeAsk = false;
                        break;
                    default:
                        WhyWeAskText = "Understanding this helps us tailor recommendations precisely to your body’s needs.";
                        break;
                }
            }
            else
            {
                WhyWeAskText = "Understanding this helps us tailor recommendations precisely to your body’s needs.";
            }
        }
        /// <summary>
        /// Handles closing the info popup. The browser-redirect label set by the advisor check is
        /// handled here, and other labels go to the base behaviour.
        /// </summary>
        public override async void ExecuteCloseWhyWeAskPopup(object x)
        {
            if (((string)x).Equals("OPEN EVLEFEN IN BROWSER"))
            {
                // The web link carries the stored customer id, or an empty value if none is
                // stored. Afterwards five locally saved signup values are removed and saved so the
                // app starts over, and navigation returns to the root page.
                await Browser.OpenAsync("https://www.vitaminadvisor.example/advisor/home.cfm?cid=" + DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty));
                DependencyService.Get<ISettingsService>().RemoveValue("CustomerID");
                DependencyService.Get<ISettingsService>().RemoveValue("IsTermsAndConditionAccepted");
                DependencyService.Get<ISettingsService>().RemoveValue("AppPromocode");
                DependencyService.Get<ISettingsService>().RemoveValue("SignupData");
                DependencyService.Get<ISettingsService>().RemoveValue("HasStartedAssessment");
                DependencyService.Get<ISettingsService>().Save();

                await _KycPage.Navigation.PopToRootAsync();
            }
            else
            {
                base.ExecuteCloseWhyWeAskPopup(x);
            }
        }
    }
}
