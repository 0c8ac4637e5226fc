/*
 * Sets up the assessment screen. The constructor binds a new view model to the page, dims the
 * background and pads the root layout, using saved safe-area insets on iOS. Each time the page
 * appears, it recolours the status bar and, when Config disallows going back, loads questions
 * using the saved signup data. The hardware back button is handed to the view model.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Evlefen.ViewModels.Assessment;
using Newtonsoft.Json;

namespace Evlefen.Views.Assessment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssessmentPage : BaseContentPage
    {
        private readonly AssessmentViewModel _AssessmentViewModel;
        public AssessmentPage()
        {
            InitializeComponent();
            _AssessmentViewModel = new AssessmentViewModel(Navigation, this);
            BindingContext = _AssessmentViewModel;
            BG.BackgroundColor = new Color(0,0,0,0.5);
            if (Device.RuntimePlatform == "iOS")
            {
                double iPhoneXSafeBottom = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
                double iPhoneXSafeTop = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 0.0);

                // Only a saved bottom inset switches to safe-area padding: bottom 34 and top 44
                // give Thickness(20, 44, 20, 34), while bottom 0 gives a uniform 20 whatever the
                // top is.
                if (iPhoneXSafeBottom > 0)
                {
                    ParentLayout.Padding = new Thickness(20, iPhoneXSafeTop, 20, iPhoneXSafeBottom);
                }
                else
                {
                    ParentLayout.Padding = new Thickness(20);
                }
            }
            else
            {
                ParentLayout.Padding = new Thickness(20);
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<DependencyServices.IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["White"]).ToHex());
            DependencyService.Get<DependencyServices.IStatusBarColor>().SetStyle("Dark");
            if (!Config.CanNavigateBack)
            {
                // Assumes signup data was saved earlier; its Gender and Age go into the question
                // request.
                var request = JsonConvert.DeserializeObject<BusinessObjects.Model.Assessment.SignupRequestModel>(DependencyService.Get<ISettingsService>().GetValueOrDefault("SignupData", string.Empty));
                // A StartingQuestionId of 0 means none is set, so "1076" is used; 42 becomes "42".
                var startingQuestionId = Config.StartingQuestionId == 0 ? "1076" : Convert.ToString(Config.StartingQuestionId);
                await _AssessmentViewModel.GetAdvisorQuestions(startingQuestionId, request.Gender, request.Age.ToString(), false);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            _AssessmentViewModel.NavigateBack();
            // Returning true marks the press as handled, so the platform does not pop the page
            // itself.
            return true;
        }
    }
}
