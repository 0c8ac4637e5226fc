/*
 * Builds the medication assessment page's list in code. The navigation bar is hidden, the title
 * comes from a shared constant, and ItemsContainer gets a template that shows each medication as a
 * rounded pill with its name and an "X". Tapping the pill runs the page's RemoveSelectedMedicine
 * command with that medication as the parameter.
 */
using Evlefen.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Medications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicationsAssessmentPage : BaseContentPage
    {
        public MedicationsAssessmentPage ()
        {
            // This runs first so the XAML-declared controls, ItemsContainer among them, exist
            // before the template is assigned.
            InitializeComponent ();
            NavigationPage.SetHasNavigationBar (this, false);
            Title = Constants.Screens.ScreenMedicinesAssessment;
            // The factory runs for each cell built, so every cell gets its own gesture and labels
            // instead of sharing one instance.
            ItemsContainer.ItemTemplate = new DataTemplate (() =>
            {
                var removeGesture = new TapGestureRecognizer ();
                // The source is the page, so the path goes through the page's BindingContext to
                // reach the remove command; the cell's own context is the list item, which has no
                // such command.
                removeGesture.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.RemoveSelectedMedicine", source: this));
                // The "." path passes the whole item, so the command receives the tapped
                // medication object itself.
                removeGesture.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));

                var nameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontFamily = "OpenSansRegular",
                    FontSize = 16,
                    TextColor = Color.White
                };
                // Long names are cut with an ellipsis so each pill stays on one line.
                nameLabel.SetBinding (Label.TextProperty, "MedicationName");

                // The gesture sits on the Frame, so a tap anywhere on the pill removes the item,
                // not only a tap on the "X".
                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Padding = 5,
                        Children =
                        {
                            new Frame
                            {
                                // The colour is read from the application-wide resources each time
                                // a cell is built.
                                BackgroundColor = (Color) Application.Current.Resources["Bilberry"],
                                Padding = 10,
                                HorizontalOptions = LayoutOptions.Start,
                                HasShadow = false,
                                CornerRadius = 17,
                                GestureRecognizers =
                                {
                                    removeGesture
                                },
                                Content = new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Children =
                                    {
                                        nameLabel,
                                        new Label
                                        {
                                            Text = "X",
                                            VerticalOptions = LayoutOptions.Center,
                                            HorizontalOptions = LayoutOptions.End,
                                            FontFamily = "OpenSansRegular",
                                            FontSize = 16,
                                            TextColor = Color.White
                                        }
                                    }
                                }
                            }
                        }
                    }
                };
            });
        }
    }
}
