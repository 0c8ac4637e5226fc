using System;
using Xamarin.Forms;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.BusinessObjects.Model.Medications;
using Evlefen.BusinessObjects.Model.Recommendations;
using Evlefen.BusinessObjects;
using Evlefen.DependencyInjection;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Evlefen.AnalyticsService;
using Evlefen.Views.Medications;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Evlefen.Views.Recommendations;
using Xamarin.Essentials;

namespace Evlefen.ViewModels.Medications
{
    /// <summary>
    /// View model for the medications question: holds the full list from the server, narrows it by
    /// letter or by typed text, tracks what the user has picked, and submits the picks as answers
    /// before fetching recommendations.
    /// </summary>
    public class MedicationsAssessmentViewModel : BaseViewModel
    {
        #region Variables
        private string _NextButtonText = "GET RECOMMENDATIONS";
        MedicationsAssessmentPage MedicationsAssessmentPageRef;
        ObservableCollection<Medication> _medications;

        ObservableCollection<Medication> _SelectedMedications;
        private string _CheckBoxImage = "resource://Evlefen.Images.assessment-checkbox-unchecked.svg";
        Command _CheckBoxClicked;
        Command _SearchCommand;
        Command _RemoveSelectedMedicine;
        bool _CheckedMedicine;
        ObservableCollection<Medication> MedicationsUnfiltered = new ObservableCollection<Medication>();
        /// <summary>
        /// Letter-filtered subset; once set, later searches narrow this list instead of the full
        /// one.
        /// </summary>
        ObservableCollection<Medication> MedicationsFiltered;
        ObservableCollection<Medication> MedicationsSearchFiltered;
        /// <summary>
        /// Guard flag: a list refresh raised by filtering or search may fire the checkbox command,
        /// and while this is true that call leaves the selection unchanged.
        /// </summary>
        bool IsAlphabetTapped;
        private Command NextBtnCommand;
        bool _EnableNextButton;
        string _QuestionId;
        Command _ClickWhyWeAsk;
        Command _NotTakingMedsCheckBoxClicked;
        string _SearchText;
        bool _IsNotTakingMedsCheckBoxChecked;
        bool _ShowMedicationList;
        bool _ShowNoResults;
        /// <summary>
        /// True only when opened from the logged-in area; after a successful submit the page is
        /// then popped instead of going on to recommendations.
        /// </summary>
        bool IsFromCustomerPortal;
        #endregion Variables

        #region Binding Properties
        /// <summary>
        /// Gets or sets the checkbox image.
        /// </summary>
        /// <value>The checkbox image.</value>
        public string CheckBoxImage
        {
            get
            {
                return _CheckBoxImage;
            }
            set
            {
                SetProperty(ref _CheckBoxImage, value);
            }
        }
        /// <summary>
        /// Gets or sets the medications list.
        /// </summary>
        /// <value>The medications list.</value>
        public ObservableCollection<Medication> MedicationsList
        {
            get
            {
                return _medications;
            }
            set
            {
                SetProperty(ref _medications, value);
            }
        }
        /// <summary>
        /// Gets or sets the selected medications.
        /// </summary>
        /// <value>The selected medications.</value>
        public ObservableCollection<Medication> SelectedMedications
        {
            get
            {
                return _SelectedMedications;
            }
            set
            {
                SetProperty(ref _SelectedMedications, value);
            }
        }
        /// <summary>
        /// Gets or sets the search command.
        /// </summary>
        /// <value>The search command.</value>
        public Command SearchCommand
        {
            get
            {
                // Created on first read and reused, so the binding always gets the same Command
                // instance.
                return _SearchCommand ?? (_SearchCommand = new Command(ExecuteListSearch));
            }
            set
            {
                _SearchCommand = value;
                OnPropertyChanged("SearchCommand");
            }
        }
        /// <summary>
        /// Gets the alphabet tapped command.
        /// </summary>
        /// <value>The alphabet tapped command.</value>
        public ICommand AlphabetTappedCommand => new Command(new Action<object>((x) => ExecuteAlphabetTappedCommand(x)));
        /// <summary>
        /// Gets the click medications back.
        /// </summary>
        /// <value>The click medications back.</value>
        public ICommand ClickMedicationsBack => new Command(new Action<object>((x) => ExecuteClickMedicationsBack(x)));
        /// <summary>
        /// Gets or sets the check box clicked command.
        /// </summary>
        /// <value>The check box clicked command.</value>
        public Command CheckBoxClicked
        {
            get
            {
                return _CheckBoxClicked ?? (_CheckBoxClicked = new Command(x => ExecuteCheckBoxClicked(x)));
            }
            set
            {
                _CheckBoxClicked = value;
                OnPropertyChanged("CheckBoxClicked");
            }
        }
        /// <summary>
        /// Gets or sets the remove selected medicine.
        /// </summary>
        /// <value>The remove selected medicine.</value>
        public Command RemoveSelectedMedicine
        {
            get
            {
                // Shares the checkbox handler, so removing a selected chip toggles it off the same
                // way a tap in the list does.
                return _RemoveSelectedMedicine ?? (_RemoveSelectedMedicine = new Command(x => ExecuteCheckBoxClicked(x)));
            }
            set
            {
                _RemoveSelectedMedicine = value;
                OnPropertyChanged("RemoveSelectedMedicine");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Evlefen.ViewModels.Medications.MedicationsAssessmentViewModel"/> checked medicine.
        /// </summary>
        /// <value><c>true</c> if checked medicine; otherwise, <c>false</c>.</value>
        public bool CheckedMedicine
        {
            get
            {
                return _CheckedMedicine;
            }
            set
            {
                _CheckedMedicine = value;
                OnPropertyChanged("CheckedMedicine");
            }
        }
        /// <summary>
        /// Gets the next command.
        /// </summary>
        /// <value>The next command.</value>
        public Command NextCommand => NextBtnCommand ?? (NextBtnCommand = new Command(async (y) => await ExecuteNextCommand(y)));
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Evlefen.ViewModels.Medications.MedicationsAssessmentViewModel"/> enable next button.
        /// </summary>
        /// <value><c>true</c> if enable next button; otherwise, <c>false</c>.</value>
        public bool EnableNextButton
        {
            get
            {
                return _EnableNextButton;
            }
            set
            {
                SetProperty(ref _EnableNextButton, value);
            }
        }
        /// <summary>
        /// Gets or sets the question identifier.
        /// </summary>
        /// <value>The question identifier.</value>
        public string QuestionId
        {
            get
            {
                return _QuestionId;
            }
            set
            {
                SetProperty(ref _QuestionId, value);
            }
        }
        /// <summary>
        /// Gets or sets the click why we ask.
        /// </summary>
        /// <value>The click why we ask.</value>
        public Command ClickWhyWeAsk
        {
            get
            {
                return _ClickWhyWeAsk ?? (_ClickWhyWeAsk = new Command(x => ExecuteShowWhyWeAskPopup(x)));
            }
            set
            {
                _ClickWhyWeAsk = value;
            }
        }
        /// <summary>
        /// Gets or sets the not taking meds check box clicked.
        /// </summary>
        /// <value>The not taking meds check box clicked.</value>
        public Command NotTakingMedsCheckBoxClicked
        {
            get
            {
                return _NotTakingMedsCheckBoxClicked ?? (_NotTakingMedsCheckBoxClicked = new Command(ExecuteNotTakingMedsCheckBoxClicked));
            }
            set
            {
                _NotTakingMedsCheckBoxClicked = value;
                OnPropertyChanged("NotTakingMedsCheckBoxClicked");
            }
        }
        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>The search text.</value>
        public string SearchText
        {
            get
            {
                return _SearchText;
            }
            set
            {
                SetProperty(ref _SearchText, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Evlefen.ViewModels.Medications.MedicationsAssessmentViewModel"/> is not taking meds check box checked.
        /// </summary>
        /// <value><c>true</c> if is not taking meds check box checked; otherwise, <c>false</c>.</value>
        public bool IsNotTakingMedsCheckBoxChecked
        {
            get
            {
                return _IsNotTakingMedsCheckBoxChecked;
            }
            set
            {
                SetProperty(ref _IsNotTakingMedsCheckBoxChecked, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Evlefen.ViewModels.Medications.MedicationsAssessmentViewModel"/> show medication list.
        /// </summary>
        /// <value><c>true</c> if show medication list; otherwise, <c>false</c>.</value>
        public bool ShowMedicationList
        {
            get
            {
                return _ShowMedicationList;
            }
            set
            {
                SetProperty(ref _ShowMedicationList, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Evlefen.ViewModels.Medications.MedicationsAssessmentViewModel"/> show no results.
        /// </summary>
        /// <value><c>true</c> if show no results; otherwise, <c>false</c>.</value>
        public bool ShowNoResults
        {
            get
            {
                return _ShowNoResults;
            }
            set
            {
                SetProperty(ref _ShowNoResults, value);
            }
        }
        /// <summary>
        /// Gets or sets the next button text.
        /// </summary>
        /// <value>The next button text.</value>
        public string NextButtonText
        {
            get
            {
                return _NextButtonText;
            }
            set
            {
                SetProperty(ref _NextButtonText, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// isFromUserLogin decides the button text, the analytics screen name and where a
        /// successful submit navigates.
        /// </summary>
        public MedicationsAssessmentViewModel(INavigation navigation, MedicationsAssessmentPage medicationsAssessmentPage, string questionId, bool isFromUserLogin)
        {
            this.MedicationsAssessmentPageRef = medicationsAssessmentPage;
            this.navigationRef = navigation;
            SelectedMedications = new ObservableCollection<Medication>();
            QuestionId = questionId;
            if (isFromUserLogin)
            {
                NextButtonText = "UPDATE MEDICATIONS";
                IsFromCustomerPortal = isFromUserLogin;
                IocHelper.Resolve<IAnalytics>().TrackScreen("ul/MEDICATIONS");
            }
            else{
                IocHelper.Resolve<IAnalytics>().TrackScreen("advisor/MEDICATIONS");
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Gets the medications.
        /// </summary>
        /// <returns>The medications.</returns>
        internal async Task GetMedications()
        {
            // Medication list comes from the server only when the device reports internet access;
            // otherwise an alert is shown and nothing is loaded.
            MedicationsResponseModel medicationsResponseModel = new MedicationsResponseModel();
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    // Loading View
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    //  Making an API call 
                    medicationsResponseModel = await IocHelper.Resolve<IServiceModule>().GetAllMedications();
                    // Check if API response is not null
                    if (medicationsResponseModel != null)
                    {
                        // The full list is kept here for the letter filter and search, while only
                        // the first 10 items are shown at first.
                        MedicationsUnfiltered = new ObservableCollection<Medication>(medicationsResponseModel.Data.Medications);
                        ShowMedicationList = true;
                        MedicationsList = new ObservableCollection<Medication>(medicationsResponseModel.Data.Medications.Take(10));//get first 10
                    }
                    else
                    {
                        // A null response and a thrown exception both leave the lists unset, and
                        // both alert the user.
                        await MedicationsAssessmentPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                        {"Filename", "MedicationsAssessmentViewModel.cs"},
                        {"Where", "GetMedications()"},
                    });
                    await MedicationsAssessmentPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                }
                // Stopping loading view
                DependencyService.Get<IProgressService>().HideProgress();
            }
            else
            {
                await MedicationsAssessmentPageRef.DisplayAlert("Alert", strings.LostInternet, "OK");
            }
        }

        //------------------ Sorted List Tapped Operations --------------------
        /// <summary>
        /// Executes the alphabet tapped command.
        /// </summary>
        /// <param name="x">The selected letter.</param>
        void ExecuteAlphabetTappedCommand(object x)
        {
            // Set before MedicationsList is replaced so that any checkbox command raised by the
            // refresh is ignored.
            IsAlphabetTapped = true;
            //to filter the list based on the selected alphabet filter
            string selectedLetter = (string)x;
            // Case-insensitive prefix match on the name; for example the letter "a" keeps
            // "Aspirin" and "acetaminophen". The cast assumes the command parameter is a string.
            MedicationsFiltered = new ObservableCollection<Medication>(MedicationsUnfiltered.Where(y => y.MedicationName.ToLower().StartsWith(selectedLetter.ToLower())));
            MedicationsList = MedicationsFiltered;
        }

        /// <summary>
        /// Executes the list search.
        /// </summary>
        /// <param name="obj">Object.</param>
        void ExecuteListSearch(object obj)
        {
            // Bound to text changes, so obj must be a TextChangedEventArgs; any other type throws
            // and is only logged.
            try
            {
                //Search function based on the user's filter
                IsAlphabetTapped = true;
                TextChangedEventArgs searchText = (TextChangedEventArgs)obj;
                // Filtering starts at 3 characters; 1 or 2 characters leave the current list as it
                // is, and clearing the text hides and empties it.
                if (searchText.NewTextValue.Length >= 3)
                {
                    ShowMedicationList = true;
                    // When a letter is active, the search only looks inside that letter's results
                    // and does not set the no-results flag.
                    if (MedicationsFiltered!=null)
                    {
                        MedicationsSearchFiltered = new ObservableCollection<Medication>(MedicationsFiltered.Where(y => y.MedicationName.ToLower().StartsWith(searchText.NewTextValue.ToLower())));
                        MedicationsList = MedicationsSearchFiltered;
                    }
                    else
                    {
                        MedicationsSearchFiltered = new ObservableCollection<Medication>(MedicationsUnfiltered.Where(y => y.MedicationName.ToLower().StartsWith(searchText.NewTextValue.ToLower())));
                        if (MedicationsSearchFiltered.Count > 0)
                        {
                            ShowMedicationList = true;
                            ShowNoResults = false;
                            MedicationsList = MedicationsSearchFiltered;
                        }
                        else
                        {
                            ShowMedicationList = false;
                            ShowNoResults = true;
                        }
                    }
                }
                else if (string.IsNullOrEmpty(searchText.NewTextValue))
                {
                    ShowMedicationList = false;
                    ShowNoResults = false;
                    MedicationsList = new ObservableCollection<Medication>();
                }
                // Reset after the list swap so that taps made afterwards change the selection
                // again.
                IsAlphabetTapped = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                        {"Filename", "MedicationsAssessmentViewModel.cs"},
                        {"Where", "ExecuteListSearch()"}
                    });
            }
        }
        /// <summary>
        /// Executes the check box clicked.
        /// </summary>
        /// <param name="obj">Object.</param>
        void ExecuteCheckBoxClicked(object obj)
        {
            // Toggles one medication: a second tap removes it, and a first tap adds it, clears the
            // search box and closes the keyboard.
            try
            {
                //Check box selection
                if (!IsAlphabetTapped)
                {
                    Medication medication = (Medication)obj;
                    if (SelectedMedications.Contains(medication))
                    {
                        //To remove 
                        SelectedMedications.Remove(medication);
                    }
                    else
                    {
                        //To add
                        CheckBoxImage = "resource://Evlefen.Images.assessment-checkbox-unchecked.svg";
                        EnableNextButton = true;
                        SelectedMedications.Add(medication);
                        SearchText = string.Empty;
                        MedicationsAssessmentPageRef.UnfocusSearchEntry();
                    }
                }
                // Always cleared here, so a guarded call consumes the flag and the next real tap
                // is processed.
                IsAlphabetTapped = false;
                // Run after every toggle, so the Next button follows the selection count.
                CheckAnswerList(SelectedMedications);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                        {"Filename", "MedicationsAssessmentViewModel.cs"},
                        {"Where", "ExecuteCheckBoxClicked()"}
                    });
            }
        }
        /// <summary>
        /// Checks the answer list.
        /// </summary>
        /// <param name="selectedMedications">Selected medications.</param>
        private void CheckAnswerList(ObservableCollection<Medication> selectedMedications)
        {
            //To check the selected answer count
            if (selectedMedications.Count > 0)
            {
                // Choosing any medication unchecks the "not taking" state, keeping the two answers
                // apart.
                IsNotTakingMedsCheckBoxChecked = false;
                EnableNextButton = true;
            }
            else
            {
                EnableNextButton = false;
            }
        }
        /// <summary>
        /// Executes the next command.
        /// </summary>
        /// <returns>The next command.</returns>
        /// <param name="obj">Object.</param>
        async Task ExecuteNextCommand(object obj)
        {
            //To navigate to next screen
            await SubmitMedications(SelectedMedications);
        }
        /// <summary>
        /// Submits the medications.
        /// </summary>
        /// <returns>The medications.</returns>
        /// <param name="selectedMedications">Selected medications.</param>
        async Task SubmitMedications(ObservableCollection<Medication> selectedMedications)
        {
            try
            {
                // Network check comes first; with no connection the alert shows and no request is
                // sent.
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    // Loading View
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    List<Answer> answers = new List<Answer>();
                    foreach (Medication medication in selectedMedications)
                    {
                        // Each selection becomes one answer carrying the medication id and name;
                        // with no selections an empty answer list is sent.
                        Answer answer = new Answer() { QuestionAnswerId = medication.MedicationId, ActualAnswer = medication.MedicationName };
                        answers.Add(answer);
                    }

                    AnswerRequestModel answerRequestModel = new AnswerRequestModel()
                    {
                        QuestionId = QuestionId.ToString(),
                        Answers = answers,
                        Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                        Chn = 1,
                        Gender = GetSignUpData?.Gender
                    };

                    var ServiceModule = IocHelper.Resolve<IServiceModule>();
                    // Recommendations are requested only after the answers are stored, because the
                    // next step reads what was just saved.
                    if ((await ServiceModule.SubmitAssessmentAnswers(answerRequestModel)).Success)
                    {
                        GetRecommendationRequest getRecommendationRequest = new GetRecommendationRequest()
                        {
                            Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                            Channel = 1
                        };
                        if ((await ServiceModule.GetRecommendedProducts(getRecommendationRequest)).Success)
                        {
                            // The logged-in flow goes back to the page it came from, so no goal is
                            // tracked and back navigation is left alone.
                            if(IsFromCustomerPortal){
                                await MedicationsAssessmentPageRef.Navigation.PopAsync();
                                DependencyService.Get<IProgressService>().HideProgress();
                                return;
                            }
                            else{
                                IocHelper.Resolve<IAnalytics>().TrackGoal("Finish Assessment","advisor/");
                                // Back navigation is turned off before the recommendation page is
                                // pushed; ExecuteClickMedicationsBack turns it on again.
                                Config.CanNavigateBack = false;
                                await MedicationsAssessmentPageRef.Navigation.PushAsync(new RecommendationPage());
                            }
                        }
                        else
                        {
                            await MedicationsAssessmentPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                        }
                    }
                    else
                    {
                        await MedicationsAssessmentPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                    }                 
                }
                else
                {
                    await MedicationsAssessmentPageRef.DisplayAlert("", strings.LostInternet, "OK");
                }
                // Stopping loading view
                DependencyService.Get<IProgressService>().HideProgress();
            }
            catch (Exception ex)
            {

                Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                        {"Filename", "MedicationsAssessmentViewModel.cs"},
                        {"Where", "SubmitMedications()"}
                    });
                DependencyService.Get<IProgressService>().HideProgress();
                await MedicationsAssessmentPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
            }
        }
        /// <summary>
        /// Executes the show why we ask popup.
        /// </summary>
        /// <param name="x">Command parameter.</param>
        void ExecuteShowWhyWeAskPopup(object x)
        {
            ShowWhyWeAsk = true;
            //Why we ask message will show here
            WhyWeAskText = "Medications may affect your recommended supplements, reach out to our team to understand why.";

        }

        /// <summary>
        /// Executes the not taking meds check box clicked.
        /// </summary>
        void ExecuteNotTakingMedsCheckBoxClicked()
        {
            //When user doesnt use the search filter, and selects checklist,
            //Enabling the navigate command
            if (CheckBoxImage.Equals("resource://Evlefen.Images.assessment-checkbox-unchecked.svg"))
            {
                CheckBoxImage = "resource://Evlefen.Images.assessment-checkbox-checked.svg";
                EnableNextButton = true;

                // Selections are cleared only when a search has run; selections made only through
                // letter browsing are kept.
                if (MedicationsSearchFiltered != null)
                {
                    //Clear the entire filtered list
                    foreach (var medication in MedicationsSearchFiltered?.Where(y => y.CheckBoxImage.Equals("resource://Evlefen.Images.assessment-checkbox-checked.svg")))
                    {
                        medication.CheckBoxImage = "resource://Evlefen.Images.assessment-checkbox-unchecked.svg";
                    }
                    SearchText = string.Empty;
                    SelectedMedications.Clear();
                    // A new empty list replaces MedicationsList, which may be the same instance as
                    // a filtered list that later searches read.
                    MedicationsList = new ObservableCollection<Medication>();
                }
            }
            else
            {
                CheckBoxImage = "resource://Evlefen.Images.assessment-checkbox-unchecked.svg";
                EnableNextButton = false;
            }
        }
        /// <summary>
        /// Executes the click medications back.
        /// </summary>
        /// <param name="x">Command parameter.</param>
        async void ExecuteClickMedicationsBack(object x)
        {
            // Set before popping, so the previous page allows back navigation again.
            Config.CanNavigateBack = true;
            await MedicationsAssessmentPageRef.Navigation.PopAsync();
        }
        #endregion Methods
    }
}
