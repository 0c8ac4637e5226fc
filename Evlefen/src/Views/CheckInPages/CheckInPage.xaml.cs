/*
 * Shows the check-in survey groups through a CheckInViewModel built with this page's navigation
 * and the page itself. Each appearance restyles the status bar and reloads the groups. Tapping a
 * group pushes a QuestionnairePage for that group's id.
 */
using Evlefen.BusinessObjects.Model;
using Evlefen.DependencyServices;
using Evlefen.ViewModels;
using Evlefen.Views.Questionnaire;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.CheckInPages
{
    /// <summary>
    /// The check-in survey groups; a tapped group opens its questionnaire.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckInPage : BaseContentPage
    {
        private readonly CheckInViewModel checkInViewModel;

        public CheckInPage()
        {
            InitializeComponent();
            checkInViewModel = new CheckInViewModel(Navigation, this);
            BindingContext = checkInViewModel;
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection removes the highlight and lets the same row be tapped again;
            // the tapped item must be a SurveyGroup or the cast throws.
            CheckInList.SelectedItem = null;
            await Navigation.PushAsync(new QuestionnairePage(((SurveyGroup)e.Item).group_id));
        }

        protected override async void OnAppearing()
        {
            DependencyService.Get<IStatusBarColor>().ChangeColor(((Color)Application.Current.Resources["NavyBlue"]).ToHex());
            DependencyService.Get<IStatusBarColor>().SetStyle("Light");
            base.OnAppearing();
            // This reloads on every appearance, including a return from a questionnaire.
            await checkInViewModel.GetSurveyGroups();
        }
    }
}
