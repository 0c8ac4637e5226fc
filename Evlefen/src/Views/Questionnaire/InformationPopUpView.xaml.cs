/*
 * A popup view that shows a survey's titles, email, website, phone and group image, and reports
 * dismissal through a caller-supplied callback.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Evlefen.BusinessObjects.Model.CheckIn;

namespace Evlefen.Views.Questionnaire
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationPopUpView : ContentView
    {
        /// <summary>
        /// Assigned by SetData and invoked with false when the button is clicked.
        /// </summary>
        public Action<bool> ClosingPopUp { get; set; }
        public InformationPopUpView()
        {
            InitializeComponent();

        }
        void Handle_Clicked(object sender, EventArgs e)
        {
            // If SetData has not run yet, the null check makes a click do nothing.
            ClosingPopUp?.Invoke(false);
        }

        internal void SetData(SurveyData surveyData, string content, Action<bool> closingPopUp)
        {
            ClosingPopUp = closingPopUp;
            TitleLbl.Text = surveyData.Title1;
            TitleDescLbl.Text = surveyData.Title1Description;
            NutritionistEmailLbl.Text = surveyData.SignedEmail;
            CompanyWebsiteLbl.Text = surveyData.WebsiteUrl;
            PhoneLbl.Text = surveyData.Contact;
            GroupImg.Source = surveyData.GroupImage;
        }
    }
}
