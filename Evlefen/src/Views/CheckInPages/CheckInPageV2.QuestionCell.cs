/*
 * Builds, in code, the cell template for one check-in question: a question label, a five-point
 * range selector and a Yes/No pair. CreateQuestionCell lays out the containers and calls the
 * helpers, and each helper places one element into a given grid row and column. Texts, colors,
 * images and visibility flags bind to the cell's own item, while every tap binds to a command on
 * this page's BindingContext through CreateTap. The range grid and the Yes/No grid each have their
 * own visibility binding, so the item decides which input appears.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.CheckInPages
{
    public partial class CheckInPageV2 : BaseContentPage
    {
        private ViewCell CreateQuestionCell()
        {
            // Read once and passed to every helper, so all borders, lines and texts share one
            // color.
            var navyBlue = (Color)Application.Current.Resources["NavyBlue"];

            var questionLabel = new Label
            {
                FontFamily = "Gotham-Book",
                FontSize = 18,
                TextColor = navyBlue
            };
            questionLabel.SetBinding(Label.TextProperty, "QuestionName");

            var rangeGrid = new Grid
            {
                Padding = new Thickness(0),
                ColumnSpacing = 0,
                RowSpacing = 15,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            rangeGrid.SetBinding(IsVisibleProperty, "ShowEntry");
            // Row 0 holds the dots and connecting lines; row 1 holds the numbers and the end icons
            // beneath them.
            rangeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rangeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            // Nine columns alternate: even columns (0, 2, 4, 6, 8) are Auto-sized for the five
            // dots, and odd columns (1, 3, 5, 7) take 2* each for the lines between them. The four
            // lines split the leftover width evenly.
            for (int column = 0; column < 9; column++)
            {
                rangeGrid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = column % 2 == 0 ? GridLength.Auto : new GridLength(2, GridUnitType.Star)
                });
            }

            // Color paths resolve against the cell's item. Command paths start with BindingContext
            // because CreateTap binds them to the page itself.
            AddRangeDot(rangeGrid, 0, "RangeStartDotBgColor", "BindingContext.RangeStartSelectedCommand", navyBlue);
            AddRangeLine(rangeGrid, 1, navyBlue);
            AddRangeDot(rangeGrid, 2, "RangeVal1DotBgColor", "BindingContext.RangeVal1SelectedCommand", navyBlue);
            AddRangeLine(rangeGrid, 3, navyBlue);
            AddRangeDot(rangeGrid, 4, "RangeVal2DotBgColor", "BindingContext.RangeVal2SelectedCommand", navyBlue);
            AddRangeLine(rangeGrid, 5, navyBlue);
            AddRangeDot(rangeGrid, 6, "RangeVal3DotBgColor", "BindingContext.RangeVal3SelectedCommand", navyBlue);
            AddRangeLine(rangeGrid, 7, navyBlue);
            AddRangeDot(rangeGrid, 8, "RangeEndDotBgColor", "BindingContext.RangeEndSelectedCommand", navyBlue);

            // The icons sit in the same row 1 cells as the first and last numbers (columns 0 and
            // 8). Their visibility is bound to ShowHappySadIcons, separately from the numbers'
            // ShowRangeNumbers.
            AddRatingIcon(rangeGrid, 0, "resource://Evlefen.Images.check-in-rating-sad.svg");
            AddRatingIcon(rangeGrid, 8, "resource://Evlefen.Images.check-in-rating-happy.svg");

            AddRangeNumber(rangeGrid, 0, "RangeStart", navyBlue);
            AddRangeNumber(rangeGrid, 2, "Val1", navyBlue);
            AddRangeNumber(rangeGrid, 4, "Val2", navyBlue);
            AddRangeNumber(rangeGrid, 6, "Val3", navyBlue);
            AddRangeNumber(rangeGrid, 8, "RangeEnd", navyBlue);

            // One Auto row and two equal star columns: Yes goes in column 0 and No in column 1.
            var yesNoGrid = new Grid();
            yesNoGrid.SetBinding(IsVisibleProperty, "ShowYesNo");
            yesNoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            yesNoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            yesNoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            yesNoGrid.Children.Add(CreateChoice(0, "YesChoiceImg", "BindingContext.YesCommand", "Yes", navyBlue));
            yesNoGrid.Children.Add(CreateChoice(1, "NoChoiceImg", "BindingContext.NoCommand", "No", navyBlue));

            var content = new StackLayout
            {
                Padding = new Thickness(10, 20, 10, 20),
                Spacing = 25
            };
            content.Children.Add(questionLabel);
            content.Children.Add(rangeGrid);
            content.Children.Add(yesNoGrid);

            // The three parts stack vertically, and the item's Show flags decide which of them
            // take up space.
            return new ViewCell { View = content };
        }

        /// <summary>
        /// A 20x20 Frame with CornerRadius 10 renders as a circle. Its fill comes from the item's
        /// color property, so the item can mark the selected point by changing that color.
        /// </summary>
        private void AddRangeDot(Grid grid, int column, string colorPath, string commandPath, Color borderColor)
        {
            var dot = new Frame
            {
                HasShadow = false,
                CornerRadius = 10,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20,
                BorderColor = borderColor
            };
            dot.SetBinding(BackgroundColorProperty, colorPath);
            dot.GestureRecognizers.Add(CreateTap(commandPath));
            Grid.SetRow(dot, 0);
            Grid.SetColumn(dot, column);
            grid.Children.Add(dot);
        }

        /// <summary>
        /// A 1-unit-high BoxView, vertically centred, which stretches across its star column to
        /// join the two neighbouring dots.
        /// </summary>
        private static void AddRangeLine(Grid grid, int column, Color color)
        {
            var line = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = color,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(line, 0);
            Grid.SetColumn(line, column);
            grid.Children.Add(line);
        }

        private static void AddRatingIcon(Grid grid, int column, string source)
        {
            var icon = new SvgCachedImage
            {
                Source = source,
                HeightRequest = 20,
                WidthRequest = 20
            };
            // Both icons bind to the same flag, so they appear or hide together.
            icon.SetBinding(IsVisibleProperty, "ShowHappySadIcons");
            Grid.SetRow(icon, 1);
            Grid.SetColumn(icon, column);
            grid.Children.Add(icon);
        }

        private static void AddRangeNumber(Grid grid, int column, string textPath, Color textColor)
        {
            var number = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = textColor,
                FontFamily = "Gotham-Book",
                FontSize = 16
            };
            number.SetBinding(Label.TextProperty, textPath);
            // Every number binds to the same flag, so all five appear or hide together.
            number.SetBinding(IsVisibleProperty, "ShowRangeNumbers");
            Grid.SetRow(number, 1);
            Grid.SetColumn(number, column);
            grid.Children.Add(number);
        }

        /// <summary>
        /// Only the image gets the tap recognizer, so tapping the "Yes"/"No" text does not fire the
        /// command. The image source is bound, which lets the item switch between selected and
        /// unselected pictures.
        /// </summary>
        private StackLayout CreateChoice(int column, string imagePath, string commandPath, string text, Color textColor)
        {
            var image = new SvgCachedImage
            {
                HeightRequest = 20,
                WidthRequest = 20,
                BackgroundColor = Color.Transparent
            };
            image.SetBinding(SvgCachedImage.SourceProperty, imagePath);
            Grid.SetRow(image, 0);
            Grid.SetColumn(image, 0);
            image.GestureRecognizers.Add(CreateTap(commandPath));

            var label = new Label
            {
                Text = text,
                FontSize = 18,
                FontFamily = "Gotham-Medium",
                TextColor = textColor,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var choice = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(choice, 0);
            Grid.SetColumn(choice, column);
            choice.Children.Add(image);
            choice.Children.Add(label);
            return choice;
        }

        private TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            // Setting source to the page makes a path like BindingContext.YesCommand read the
            // page's view model rather than the row item.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
            // The "." path passes the tap's own inherited binding context as the parameter, so the
            // command can tell which row was tapped.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            return tap;
        }
    }
}
