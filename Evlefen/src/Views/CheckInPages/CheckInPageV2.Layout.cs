/*
 * Builds the check-in page's view tree in code. A full-size stack holds a header and a blue panel
 * with three category tiles, a bound questions list and action controls. A grey cover, shown when
 * GrayOutPages is true, is laid over it in an absolute layout. Colors come from page resources
 * first, then application resources.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Evlefen.CustomRenderers;
using Xamarin.Forms;

namespace Evlefen.Views.CheckInPages
{
    public partial class CheckInPageV2 : BaseContentPage
    {
        private StackLayout ParentLayout;
        private StackLayout MainLayout;
        private ListView QuestionsListView;

        public CheckInPageV2()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var rootLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            ParentLayout = new StackLayout { Spacing = 0 };
            AbsoluteLayout.SetLayoutBounds(ParentLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(ParentLayout, AbsoluteLayoutFlags.All);
            ParentLayout.Children.Add(new HeaderView());

            MainLayout = new StackLayout
            {
                BackgroundColor = ResourceColor("ReallyLightBlue"),
                Padding = new Thickness(20, 0, 20, 20)
            };

            var headerFrame = new CustomFrame
            {
                HeightRequest = 100,
                BackgroundColor = ResourceColor("NavyBlue"),
                HasShadow = false,
                Margin = new Thickness(-20, -1, -20, 0)
            };
            headerFrame.SetValue(CustomFrame.CornerRadiusProperty, new CornerRadius(0, 0, 60, 0));
            MainLayout.Children.Add(headerFrame);

            var categoriesLayout = new StackLayout
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0, -60, 0, 0),
                Spacing = 10
            };

            var todayLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = false
            };
            todayLayout.Children.Add(new Label
            {
                Text = "Today",
                FontFamily = "Gotham-Medium",
                FontSize = 20,
                TextColor = ResourceColor("White")
            });
            categoriesLayout.Children.Add(todayLayout);

            var categoriesGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                ColumnSpacing = 0
            };
            categoriesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(130) });
            categoriesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            categoriesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            categoriesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            categoriesGrid.Children.Add(CreateCategoryTile(0, "BindingContext.SleepBackgroundColor", "SleepClicked", "SleepImg", "Sleep"));
            categoriesGrid.Children.Add(CreateCategoryTile(1, "BindingContext.EnergyBackgroundColor", "EnergyClicked", "EnergyImg", "Energy"));
            categoriesGrid.Children.Add(CreateCategoryTile(2, "BindingContext.DigestionBackgroundColor", "DigestionClicked", "DigestionImg", "Digestion"));
            categoriesLayout.Children.Add(categoriesGrid);
            MainLayout.Children.Add(categoriesLayout);

            QuestionsListView = new ListView
            {
                HasUnevenRows = true,
                SeparatorColor = ResourceColor("LightBlue"),
                BackgroundColor = Color.Transparent
            };
            QuestionsListView.SetBinding(ListView.ItemsSourceProperty, "QuestionsData");
            QuestionsListView.ItemTapped += ListView_ItemTapped;
            QuestionsListView.ItemTemplate = new DataTemplate(CreateQuestionCell);
            MainLayout.Children.Add(QuestionsListView);

            var actionsLayout = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 10),
                VerticalOptions = LayoutOptions.EndAndExpand,
                Spacing = 20
            };

            var logProgressButton = new Button
            {
                Text = "Log Progress",
                FontSize = 18,
                HeightRequest = 60,
                FontFamily = "Gotham-Medium",
                BackgroundColor = ResourceColor("LightBlue"),
                TextColor = Color.White,
                Margin = new Thickness(0, 20, 0, 0)
            };
            logProgressButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.LogProgress", source: this));
            actionsLayout.Children.Add(logProgressButton);

            var viewProgressLabel = new Label
            {
                Text = "View Progress",
                IsVisible = false,
                TextDecorations = TextDecorations.Underline,
                FontSize = 18,
                FontFamily = "Gotham-Medium",
                TextColor = ResourceColor("NavyBlue"),
                HorizontalOptions = LayoutOptions.Center
            };
            var viewProgressTap = new TapGestureRecognizer();
            viewProgressTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ViewProgress", source: this));
            viewProgressLabel.GestureRecognizers.Add(viewProgressTap);
            actionsLayout.Children.Add(viewProgressLabel);

            MainLayout.Children.Add(actionsLayout);
            ParentLayout.Children.Add(MainLayout);
            rootLayout.Children.Add(ParentLayout);

            var grayOutLayout = new StackLayout { BackgroundColor = ResourceColor("GreyedOutColor") };
            grayOutLayout.SetBinding(VisualElement.IsVisibleProperty, "GrayOutPages");
            AbsoluteLayout.SetLayoutBounds(grayOutLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(grayOutLayout, AbsoluteLayoutFlags.All);
            grayOutLayout.Children.Add(new HeaderView());
            rootLayout.Children.Add(grayOutLayout);

            Content = rootLayout;
        }

        private StackLayout CreateCategoryTile(int column, string backgroundColorPath, string commandPath, string imagePath, string title)
        {
            var tileLayout = new StackLayout { Padding = new Thickness(10) };
            Grid.SetRow(tileLayout, 0);
            Grid.SetColumn(tileLayout, column);

            var tileFrame = new Frame
            {
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 80,
                WidthRequest = 80,
                CornerRadius = 5f
            };
            // The page is the binding source, so the path "BindingContext.X" follows whatever view
            // model the page currently has.
            tileFrame.SetBinding(VisualElement.BackgroundColorProperty, new Binding(backgroundColorPath, BindingMode.OneWay, source: this));

            var tileTap = new TapGestureRecognizer();
            // Unlike the color, this has no source and resolves commandPath against the tile's
            // inherited binding context.
            tileTap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            tileFrame.GestureRecognizers.Add(tileTap);

            var tileImage = new SvgCachedImage
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 40,
                WidthRequest = 40
            };
            tileImage.SetBinding(CachedImage.SourceProperty, imagePath);
            tileFrame.Content = tileImage;
            tileLayout.Children.Add(tileFrame);

            tileLayout.Children.Add(new Label
            {
                Text = title,
                TextColor = ResourceColor("NavyBlue"),
                FontSize = 14,
                FontFamily = "Gotham-Medium",
                HorizontalOptions = LayoutOptions.CenterAndExpand
            });

            return tileLayout;
        }

        private Color ResourceColor(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Color)value;
            // The indexer throws if the key is in neither dictionary, and the cast throws if the
            // value is not a Color.
            return (Color)Application.Current.Resources[key];
        }
    }
}
