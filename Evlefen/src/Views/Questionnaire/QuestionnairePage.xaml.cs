/*
 * Binds the page to a QuestionnaireViewModel that receives this page and its navigation, so the
 * view model can push survey data back through SetListViewData and SetInstructionPopUpData. The
 * constructor logs a screen view and starts loading survey data for the given group. Submit taps
 * and the back button are passed on to the view model.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects.Model.CheckIn;
using Evlefen.DependencyInjection;
using Evlefen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Questionnaire
{
    public partial class QuestionnairePage : BaseContentPage
    {
        private QuestionnaireViewModel QuestionnaireViewModel;
        /// <summary>
        /// Stored so Handle_Tapped can pass the same group to SubmitClicked.
        /// </summary>
        private string GroupID;
        public QuestionnairePage(string groupID)
        {
            InitializeComponent();
            QuestionnaireViewModel = new QuestionnaireViewModel(this.Navigation, this);
            this.BindingContext = this.QuestionnaireViewModel;
            IocHelper.Resolve<IAnalytics>().TrackScreen("Questionnaire Page");
            GroupID = groupID;
            // The returned task is not awaited, so the constructor returns before the survey data
            // arrives.
            GetSurveyData(groupID);
        }
        void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // Clears the selection after each tap so that no row stays selected.
            GroupedView.SelectedItem = null;
        }
        async Task GetSurveyData(string groupID)
        {
            await QuestionnaireViewModel.GetSurveyData(groupID);
        }
        /// <summary>
        /// Sets the list view data.
        /// </summary>
        /// <param name="data">Data.</param>
        public void SetListViewData(ObservableCollection<QuestionGroup> data)
        {
            GroupedView.ItemsSource = data;
        }
        /// <summary>
        /// Sets the instruction pop up data.
        /// </summary>
        /// <param name="surveyData">Survey data.</param>
        /// <param name="content">Content.</param>
        /// <param name="closingPopUp">Closing pop up.</param>
        public void SetInstructionPopUpData(SurveyData surveyData, string content, Action<bool> closingPopUp)
        {
            InfoPopUp.SetData(surveyData, content, closingPopUp);
        }
        void Handle_Tapped(object sender, EventArgs e)
        {
            IocHelper.Resolve<IAnalytics>().LogEvent("Questionnaire Page", "Submit Questionnaire Button", "User Actions/Clicks");
            QuestionnaireViewModel.SubmitClicked(GroupID);
        }
        void YesTapped(object sender, EventArgs e)
        {
        }
        protected override bool OnBackButtonPressed()
        {
            QuestionnaireViewModel.ExecuteBack();
            // Returning true tells Xamarin.Forms the press is handled, so the page is not popped
            // by default and ExecuteBack decides what navigation happens.
            return true;
        }
    }
}
