/*
 * Hosts the medication assessment screen. The constructor builds a MedicationsAssessmentViewModel
 * from the page's Navigation, the page itself, the question id and the login flag, and makes it
 * the binding context. Selected medications appear in SelectedTags as rounded chips built by
 * LoadDataTemplate. Each time the page appears, it awaits the view model's GetMedications. Tapping
 * a chip sends that item to the view model's RemoveSelectedMedicine command.
 */
using Evlefen.ViewModels.Medications;
using Xamarin.Forms;

namespace Evlefen.Views.Medications
{
    public partial class MedicationsAssessmentPage : BaseContentPage
    {
        readonly MedicationsAssessmentViewModel medicationsAssessmentViewModel;

        public MedicationsAssessmentPage(string questionId, bool isFromUserLogin) : this()
        {
            medicationsAssessmentViewModel = new MedicationsAssessmentViewModel(Navigation, this, questionId, isFromUserLogin);
            BindingContext = medicationsAssessmentViewModel;
            // The template is attached in code and applies to every item that SelectedTags is
            // bound to.
            BindableLayout.SetItemTemplate(SelectedTags, LoadDataTemplate());
        }

        /// <summary>
        /// Lets code that holds this page, which the view model receives in its constructor, take
        /// focus off the search entry.
        /// </summary>
        internal void UnfocusSearchEntry()
        {
            SearchEntry.Unfocus();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, including a return to this page, so the medications are
            // fetched again each time.
            await medicationsAssessmentViewModel.GetMedications();
        }

        DataTemplate LoadDataTemplate()
        {
            return new DataTemplate(() =>
            {
                var medicationNameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontFamily = "OpenSansRegular",
                    FontSize = 16,
                    TextColor = (Color)App.Current.Resources["Bilberry"]
                };
                medicationNameLabel.SetBinding(Label.TextProperty, new Binding("MedicationName"));

                var removeLabel = new Label
                {
                    Text = "X",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    FontFamily = "OpenSansRegular",
                    FontSize = 16,
                    TextColor = (Color)App.Current.Resources["HyperLinkBlue"]
                };

                var tapGestureRecognizer = new TapGestureRecognizer();
                // The source is the page captured by the lambda, so the command comes from the
                // page's view model rather than from the chip's item.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.RemoveSelectedMedicine", source: this));
                // The path "." passes the tapped item itself as the command parameter.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var frame = new Frame
                {
                    Padding = new Thickness(10),
                    BorderColor = (Color)App.Current.Resources["HyperLinkBlue"],
                    HorizontalOptions = LayoutOptions.Start,
                    HasShadow = false,
                    CornerRadius = 20,
                    BackgroundColor = Color.FromRgba(242, 245, 251, 255),
                    Content = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { medicationNameLabel, removeLabel }
                    }
                };
                // The recognizer sits on the whole frame, so a tap on the name removes the item
                // just as a tap on the X does.
                frame.GestureRecognizers.Add(tapGestureRecognizer);

                return new StackLayout
                {
                    Padding = new Thickness(5),
                    Children = { frame }
                };
            });
        }
    }
}
