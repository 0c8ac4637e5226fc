/*
 * Drives the daily check-in screen. The constructor wires the header, menu and home commands, then
 * starts loading the category it was given. Choosing a category stores it in checkinType, repaints
 * the three tiles and fetches that survey group's questions into QuestionsData as one flat list.
 * The dot and yes/no commands write each question's Answer, and its bound colours or images,
 * straight onto the SectionQuestion. LogProgress later reads those Answers back and submits them
 * under checkinType, so the category last selected is the one both loaded and logged.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.CheckIn;
using Evlefen.DependencyInjection;
using Evlefen.Views.CheckInPages;
using Xamarin.Forms;

namespace Evlefen.ViewModels.CheckIns
{
    /// <summary>
    /// The daily check-in: one of three categories (survey groups "2" sleep, "3" energy, "1"
    /// digestion) with its questions, each answered on a five-point scale or with yes/no, then
    /// logged with LogProgress.
    /// </summary>
    public class CheckInV2ViewModel : BaseViewModel
    {
        /// <summary>
        /// Survey group ids, sent to GetSurveyData and as the submitted GroupId; their numbers do
        /// not follow the order of the tiles.
        /// </summary>
        const string SleepType = "2";
        const string EnergyType = "3";
        const string DigestionType = "1";
        /// <summary>
        /// Box images for the yes/no answers: the chosen answer shows checked and the other
        /// unchecked.
        /// </summary>
        const string CheckedImg = "resource://Evlefen.Images.checked-navy.svg";
        const string UncheckedImg = "resource://Evlefen.Images.uncheck-navy.svg";

        /// <summary>
        /// The page is used to show every alert here and to handle the menu and home taps.
        /// </summary>
        readonly CheckInPageV2 checkInPageRef;
        /// <summary>
        /// Set only by SelectCheckin before it loads, then read by GetQuestions for the request and
        /// by ExecuteLogProgress as the GroupId.
        /// </summary>
        private string checkinType;
        /// <summary>
        /// Null until the first successful load. Each successful load replaces it with new question
        /// objects, so answers given under another category are not kept.
        /// </summary>
        private ObservableCollection<SectionQuestion> _QuestionsData;
        private Color _SleepBackgroundColor;
        private Color _EnergyBackgroundColor;
        private Color _DigestionBackgroundColor;
        private string _SleepImg;
        private string _EnergyImg;
        private string _DigestionImg;

        public ObservableCollection<SectionQuestion> QuestionsData
        {
            set { SetProperty(ref _QuestionsData, value); }
            get { return _QuestionsData; }
        }

        /// <summary>
        /// Tile colours and icons are set only by SelectCheckin: the selected tile is white with a
        /// teal icon, the other two are ReallyLightBlue with navy icons.
        /// </summary>
        public Color SleepBackgroundColor
        {
            set { SetProperty(ref _SleepBackgroundColor, value); }
            get { return _SleepBackgroundColor; }
        }

        public Color EnergyBackgroundColor
        {
            set { SetProperty(ref _EnergyBackgroundColor, value); }
            get { return _EnergyBackgroundColor; }
        }

        public Color DigestionBackgroundColor
        {
            set { SetProperty(ref _DigestionBackgroundColor, value); }
            get { return _DigestionBackgroundColor; }
        }

        public string SleepImg
        {
            set { SetProperty(ref _SleepImg, value); }
            get { return _SleepImg; }
        }

        public string EnergyImg
        {
            set { SetProperty(ref _EnergyImg, value); }
            get { return _EnergyImg; }
        }

        public string DigestionImg
        {
            set { SetProperty(ref _DigestionImg, value); }
            get { return _DigestionImg; }
        }

        /// <summary>
        /// A tap always reloads the questions, even for the tile already selected, because
        /// SelectCheckin does not compare against checkinType.
        /// </summary>
        public ICommand SleepClicked => new Command(async () => await SelectCheckin(SleepType));
        public ICommand EnergyClicked => new Command(async () => await SelectCheckin(EnergyType));
        public ICommand DigestionClicked => new Command(async () => await SelectCheckin(DigestionType));
        public ICommand LogProgress => new Command(async () => await ExecuteLogProgress());
        /// <summary>
        /// Uses navigationRef, which the constructor sets from the page's navigation.
        /// </summary>
        public ICommand ViewProgress => new Command(async () => await navigationRef.PushAsync(new CheckinGraphPage()));

        // The scale's five dots, lowest to highest.
        public ICommand RangeStartSelectedCommand => new Command(x => ExecuteRangeSelected((SectionQuestion)x, 0));
        /// <summary>
        /// The command parameter must be the row's SectionQuestion. Any other type fails the cast,
        /// and null fails when ExecuteRangeSelected writes the answer.
        /// </summary>
        public ICommand RangeVal1SelectedCommand => new Command(x => ExecuteRangeSelected((SectionQuestion)x, 1));
        public ICommand RangeVal2SelectedCommand => new Command(x => ExecuteRangeSelected((SectionQuestion)x, 2));
        public ICommand RangeVal3SelectedCommand => new Command(x => ExecuteRangeSelected((SectionQuestion)x, 3));
        public ICommand RangeEndSelectedCommand => new Command(x => ExecuteRangeSelected((SectionQuestion)x, 4));
        /// <summary>
        /// The "YES" and "NO" strings become the submitted Answer and are the values ExecuteYesNo
        /// compares against.
        /// </summary>
        public ICommand YesCommand => new Command(x => ExecuteYesNo((SectionQuestion)x, "YES"));
        public ICommand NoCommand => new Command(x => ExecuteYesNo((SectionQuestion)x, "NO"));

        /// <summary>
        /// checkinType is the category opened first; it must be one of the three group ids for a
        /// tile to show as selected.
        /// </summary>
        public CheckInV2ViewModel(INavigation navigation, CheckInPageV2 checkInPageV2, string checkinType)
        {
            checkInPageRef = checkInPageV2;
            navigationRef = navigation;
            ShowMenuButton = true;
            IsHeaderTextVisible = true;
            HeaderText = "Check-ins";
            HeaderTextColor = Color.White;
            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.home-white.svg";
            // Menu and home taps are handled by the page, not by the view model.
            ClickMenu = new Command(checkInPageRef.ExecuteMenuClicked);
            ClickHome = new Command(checkInPageRef.ExecuteHomeClicked);
            // Fire-and-forget, like the other screens that load from their constructor.
            _ = SelectCheckin(checkinType);
        }

        /// <summary>
        /// Highlights the chosen category (white tile, teal icon) and loads its questions.
        /// </summary>
        async Task SelectCheckin(string type)
        {
            // This is set before GetQuestions runs because GetQuestions reads the field rather
            // than taking a parameter.
            checkinType = type;
            var selected = Color.White;
            // A missing ReallyLightBlue resource throws here, before any tile changes colour.
            var other = (Color)Application.Current.Resources["ReallyLightBlue"];
            SleepBackgroundColor = type == SleepType ? selected : other;
            EnergyBackgroundColor = type == EnergyType ? selected : other;
            DigestionBackgroundColor = type == DigestionType ? selected : other;
            SleepImg = type == SleepType ? "resource://Evlefen.Images.check-ins-sleep-teal.svg" : "resource://Evlefen.Images.check-ins-sleep-navy.svg";
            EnergyImg = type == EnergyType ? "resource://Evlefen.Images.check-ins-energy-teal.svg" : "resource://Evlefen.Images.check-ins-energy-navy.svg";
            DigestionImg = type == DigestionType ? "resource://Evlefen.Images.check-ins-digestion-teal.svg" : "resource://Evlefen.Images.check-ins-digestion-navy.svg";
            await GetQuestions();
        }

        internal async Task GetQuestions()
        {
            // When offline, only an alert is shown; QuestionsData and the tiles keep their state.
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var response = await IocHelper.Resolve<IServiceModule>().GetSurveyData(checkinType);
                DependencyService.Get<IProgressService>().HideProgress();
                // Both the HTTP status and the service's own Success flag must pass; a 200 with
                // Success false goes to the alert.
                if (response.StatusCode == HttpStatusCode.OK && response.Success)
                {
                    // Questions holds sections, each with its SectionQuestions; SelectMany joins
                    // them in order, so sections of 2 and 3 questions give 5 rows.
                    QuestionsData = new ObservableCollection<SectionQuestion>(response.Data.Questions.SelectMany(q => q.SectionQuestions));
                }
                else
                {
                    // Falls back to ProblemInSync when the service sends no Status text.
                    await checkInPageRef.DisplayAlert("", response.Status ?? strings.ProblemInSync, strings.OK);
                }
            }
            else
            {
                await checkInPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
            }
        }

        /// <summary>
        /// Dot 0 is the question's MinValue, dots 1 to 3 the next three values and dot 4 its
        /// MaxValue; the chosen dot is filled.
        /// </summary>
        void ExecuteRangeSelected(SectionQuestion question, int dot)
        {
            // Dots 0 to 3 count up from MinValue and dot 4 jumps to MaxValue. With MinValue 1 and
            // MaxValue 5: dot 0 gives "1", dot 2 gives "3", dot 4 gives "5"; with MinValue 0 and
            // MaxValue 10, dot 3 gives "3" and dot 4 gives "10".
            question.Answer = (dot == 4 ? question.MaxValue : question.MinValue + dot).ToString();
            var navyBlue = (Color)Application.Current.Resources["NavyBlue"];
            // Exactly one dot is filled, so choosing another dot clears the previous one.
            question.RangeStartDotBgColor = dot == 0 ? navyBlue : Color.Transparent;
            question.RangeVal1DotBgColor = dot == 1 ? navyBlue : Color.Transparent;
            question.RangeVal2DotBgColor = dot == 2 ? navyBlue : Color.Transparent;
            question.RangeVal3DotBgColor = dot == 3 ? navyBlue : Color.Transparent;
            question.RangeEndDotBgColor = dot == 4 ? navyBlue : Color.Transparent;
        }

        void ExecuteYesNo(SectionQuestion question, string answer)
        {
            question.Answer = answer;
            question.YesChoiceImg = answer == "YES" ? CheckedImg : UncheckedImg;
            question.NoChoiceImg = answer == "NO" ? CheckedImg : UncheckedImg;
        }

        /// <summary>
        /// Sends today's answers for the shown category; required questions must be answered.
        /// </summary>
        async Task ExecuteLogProgress()
        {
            // Before any questions have loaded, the tap does nothing and shows no message.
            if (QuestionsData == null)
            {
                return;
            }
            // An empty string counts as unanswered. Unanswered optional questions pass this check
            // and are left out of the submission below.
            if (QuestionsData.Any(q => q.Required && string.IsNullOrEmpty(q.Answer)))
            {
                await checkInPageRef.DisplayAlert("", "Please answer all the questions with *", strings.OK);
                return;
            }
            // Connectivity is checked only after the answers pass, so a missing answer is reported
            // first even when offline.
            if (!DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                await checkInPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                return;
            }
            DependencyService.Get<IProgressService>().ShowProgress("Loading...");
            // Cid is empty when no CustomerID was stored. The date comes from local time as
            // two-digit month, two-digit day and four-digit year, and each / in the format is
            // replaced by the current culture's date separator.
            var submitDataModel = new SubmitSurveyModel
            {
                Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                GroupId = checkinType,
                CheckinSubmitDate = DateTime.Now.ToString("MM/dd/yyyy"),
                Answers = QuestionsData.Where(q => q.Answer != null).Select(q => new Answer { QuestionId = q.QuestionId, AnswerValue = q.Answer }).ToList()
            };
            // The progress indicator shown above stays up until this call returns.
            var response = await IocHelper.Resolve<IServiceModule>().SubmitSurveyAsync(submitDataModel);
            DependencyService.Get<IProgressService>().HideProgress();
            // A non-200 response shows the service's Status text as it is, with no fallback
            // message.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                await checkInPageRef.DisplayAlert("", response.Status, strings.OK);
            }
            else if (response.Success)
            {
                // Answers stay on screen after a successful submit; the questions are not
                // reloaded.
                await checkInPageRef.DisplayAlert("", strings.ThankYouSubmitSurvey, strings.OK);
            }
            else
            {
                // As the questionnaire: a refused repeat check-in ("PE0007") shows the service's message.
                await checkInPageRef.DisplayAlert("", response.Data.ResponseCode == "PE0007" ? response.Data.ResponseMessage : strings.ProblemInSync, strings.OK);
            }
        }
    }
}
