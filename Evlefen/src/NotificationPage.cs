/*
 * Builds a reminder-settings page entirely in code and hands all decisions to
 * NotificationPageViewModel, which receives both the navigation and this page. Four alert panels
 * (AM, Noon, PM, Night) each carry a switch, a bound time label and an edit link, all tagged with
 * the same ClassId. Toggling or tapping edit forwards that ClassId to the view model, which either
 * opens the full-screen time picker overlay or removes the reminder. The view model calls back
 * through the public methods to set switch positions and to drive the picker. When no pack exists,
 * a bound label and button offer to open the store page instead.
 */
using System;
using FFImageLoading.Svg.Forms;
using Evlefen.DependencyServices;
using Evlefen.Views;
using Xamarin.Forms;

namespace Evlefen
{
    public partial class NotificationPage : BaseContentPage
    {
        readonly NotificationPageViewModel notificationPageViewModel;
        /// <summary>
        /// One switch per time slot; they are created in InitializeComponent and later set by the
        /// view model through SetSwitch.
        /// </summary>
        private Switch AMSwt, NoonSwt, PMSwt, NightSwt;
        private Image UpdateBtn;
        private StackLayout MainLayout;
        private StackLayout ParentLayout;
        /// <summary>
        /// Full-screen overlay that sits above ParentLayout; its visibility follows ShowDatePicker.
        /// </summary>
        private TimePicker alertDatePicker;

        public NotificationPage()
        {
            // Must run before the view model is built, so the switch and picker fields exist when
            // the view model, which gets this page, calls back into them.
            InitializeComponent();
            notificationPageViewModel = new NotificationPageViewModel(Navigation, this);
            BindingContext = notificationPageViewModel;
        }

        protected override async void OnAppearing()
        {
            DependencyService.Get<IStatusBarColor>().ChangeColor("#FFFFFF");
            DependencyService.Get<IStatusBarColor>().SetStyle("Dark");
            base.OnAppearing();
            // Reloads the packs each time the page appears, after the status bar is restyled.
            await notificationPageViewModel.GetPacksData();
        }

        public void AMSwtPosition(bool isToggled) => SetSwitch(AMSwt, isToggled);

        public void NoonSwtPosition(bool isToggled) => SetSwitch(NoonSwt, isToggled);

        public void PMSwtPosition(bool isToggled) => SetSwitch(PMSwt, isToggled);

        public void NightSwtPosition(bool isToggled) => SetSwitch(NightSwt, isToggled);

        /// <summary>
        /// The view model sets a switch to the stored state; that is no user toggle, so
        /// Handle_Toggled does not run for it.
        /// </summary>
        private void SetSwitch(Switch alertSwitch, bool isToggled)
        {
            alertSwitch.Toggled -= Handle_Toggled;
            // Assigning IsToggled raises Toggled when the value changes, so the handler is
            // detached first to stop a stored state from scheduling or removing a reminder.
            alertSwitch.IsToggled = isToggled;
            alertSwitch.Toggled += Handle_Toggled;
        }

        /// <summary>
        /// Forwards every argument unchanged to the overlay picker.
        /// </summary>
        public void SetAlertDatePickerData(Action<string> CancelAction, Action<string, string> OkAction, string mode, string displayDate, string maxDate, string classID, DateTime MinDate)
        {
            alertDatePicker.SetData(CancelAction, OkAction, mode, displayDate, maxDate, classID, MinDate);
        }

        public void ShowDateDialog(Action<string> CancelAction, Action<string, string> dateSelectedAction, string mode, string displayDate, string maxDate, string classID, bool show, DateTime MinDate, bool MustSelectDate)
        {
            alertDatePicker.ShowDateDialog(CancelAction, dateSelectedAction, mode, displayDate, maxDate, classID, show, MinDate, MustSelectDate);
        }

        /// <summary>
        /// Turning a pack's switch on asks for its reminder time; turning it off removes the reminder.
        /// </summary>
        private void Handle_Toggled(object sender, ToggledEventArgs e)
        {
            // The ClassId is the slot name set in CreateAlertPanel; for example, switching the
            // noon panel on calls ExecuteDatePicker("Noon").
            string classId = ((Switch)sender).ClassId;
            if (e.Value)
            {
                notificationPageViewModel.ExecuteDatePicker(classId);
            }
            else
            {
                notificationPageViewModel.RemoveNotifications(classId);
            }
        }

        private void EditBtnClicked(object sender, EventArgs e)
        {
            // The edit label shares its panel's ClassId, so tapping it on the morning panel calls
            // ExecuteDatePicker("AM") without touching the switch.
            notificationPageViewModel.ExecuteDatePicker(((Element)sender).ClassId);
        }

        /// <summary>
        /// Shown when the customer has no pack: opens the store page to place an order.
        /// </summary>
        private async void OnTapGestureRecognizerTapped(object sender, EventArgs e)
        {
            // The store page opens only when the network check passes; its address comes from the
            // "recoURL" setting, with a built-in fallback.
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<ISafariVCService>().ShowSafariPage(DependencyService.Get<ISettingsService>().GetValueOrDefault("recoURL", "https://www.shop.example"));
            }
            else
            {
                await DisplayAlert("", strings.LostInternet, strings.OK);
            }
        }

        /// <summary>
        /// Bindings set here resolve only once the constructor assigns BindingContext. Both
        /// ParentLayout and the picker fill the root AbsoluteLayout through proportional bounds
        /// (0,0,1,1), and the picker, added last, draws on top.
        /// </summary>
        private void InitializeComponent()
        {
            var backImage = new SvgCachedImage
            {
                Source = "resource://Evlefen.Images.arrow-light-blue-back.svg",
                HeightRequest = 25,
                HorizontalOptions = LayoutOptions.Start
            };
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "ClickBack");
            backImage.GestureRecognizers.Add(backTap);

            var backLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            backLayout.Children.Add(backImage);

            var headerLabel = new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                Text = "Edit reminders",
                TextColor = FindResource<Color>("Bilberry"),
                FontFamily = "OpenSansBold",
                FontSize = 30
            };

            var introLabel = new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                Text = "Once your pack arrives at your doorstep, come here to set simple reminders to take your supplements every day.",
                TextColor = FindResource<Color>("Bilberry"),
                FontFamily = "OpenSansRegular",
                FontSize = 18
            };

            AMSwt = new Switch();
            NoonSwt = new Switch();
            PMSwt = new Switch();
            NightSwt = new Switch();

            var alertsLayout = new StackLayout
            {
                Margin = new Thickness(0, 30, 0, 0),
                Spacing = 30
            };
            alertsLayout.Children.Add(CreateAlertPanel("IsAMPackVisible", "Morning alert", "AMTimeLbl", AMSwt, "AM", LayoutOptions.EndAndExpand, "IsAMEditBtnVisible"));
            alertsLayout.Children.Add(CreateAlertPanel("IsNoonPackVisible", "Noon alert", "NoonTimeLbl", NoonSwt, "Noon", LayoutOptions.End, "IsNoonEditBtnVisible"));
            alertsLayout.Children.Add(CreateAlertPanel("IsPMPackVisible", "Evening alert", "PMTimeLbl", PMSwt, "PM", LayoutOptions.End, "IsPMEditBtnVisible"));
            alertsLayout.Children.Add(CreateAlertPanel("IsNightPackVisible", "Bedtime alert", "NightTimeLbl", NightSwt, "Night", LayoutOptions.End, "IsNightEditBtnVisible"));

            var noPackLayout = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };

            var noPackLabel = new Label
            {
                FontFamily = FindResource<string>("ItalicFont"),
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                TextColor = FindResource<Color>("NavyBlue"),
                HorizontalTextAlignment = TextAlignment.Center
            };
            noPackLabel.SetBinding(Label.TextProperty, "NoPackText");
            noPackLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowNoPackLabel");
            noPackLayout.Children.Add(noPackLabel);

            double phoneWidth = Device.RuntimePlatform == Device.iOS ? 250d : 290d;
            UpdateBtn = new Image
            {
                Source = "BtnPlaceOrder.png",
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = Device.Idiom == TargetIdiom.Tablet ? 420d : phoneWidth,
                HeightRequest = Device.Idiom == TargetIdiom.Tablet ? 120d : 60d
            };
            UpdateBtn.SetBinding(VisualElement.IsVisibleProperty, "ShowNoPackLabel");
            var updateTap = new TapGestureRecognizer();
            updateTap.Tapped += OnTapGestureRecognizerTapped;
            UpdateBtn.GestureRecognizers.Add(updateTap);
            noPackLayout.Children.Add(UpdateBtn);

            alertsLayout.Children.Add(noPackLayout);

            MainLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0)
            };
            MainLayout.Children.Add(alertsLayout);

            ParentLayout = new StackLayout { Spacing = 0 };
            AbsoluteLayout.SetLayoutBounds(ParentLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(ParentLayout, AbsoluteLayoutFlags.All);
            ParentLayout.Children.Add(backLayout);
            ParentLayout.Children.Add(headerLabel);
            ParentLayout.Children.Add(introLabel);
            ParentLayout.Children.Add(MainLayout);

            alertDatePicker = new TimePicker();
            alertDatePicker.SetBinding(VisualElement.IsVisibleProperty, "ShowDatePicker");
            AbsoluteLayout.SetLayoutBounds(alertDatePicker, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(alertDatePicker, AbsoluteLayoutFlags.All);

            var rootLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            rootLayout.Children.Add(ParentLayout);
            rootLayout.Children.Add(alertDatePicker);

            Content = rootLayout;
        }

        /// <summary>
        /// Lays out a two-column, three-row grid: title and bound time in the left column, the
        /// switch on the right spanning all rows, and the edit link in the bottom row. The whole
        /// panel hides when the pack binding is false.
        /// </summary>
        private CustomRoundedLayout CreateAlertPanel(string packVisiblePath, string title, string timePath, Switch alertSwitch, string classId, LayoutOptions switchOptions, string editVisiblePath)
        {
            var panel = new CustomRoundedLayout { BackgroundColor = Color.White };
            panel.SetBinding(VisualElement.IsVisibleProperty, packVisiblePath);

            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 5,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var titleLabel = new Label
            {
                Text = title,
                FontSize = 14,
                TextColor = FindResource<Color>("Bilberry"),
                Opacity = 0.5,
                FontFamily = "OpenSansSemiBold",
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 0);
            grid.Children.Add(titleLabel);

            var timeLabel = new Label
            {
                FontSize = 22,
                TextColor = FindResource<Color>("Bilberry"),
                FontFamily = "OpenSansSemiBold"
            };
            timeLabel.SetBinding(Label.TextProperty, timePath);
            Grid.SetRow(timeLabel, 1);
            Grid.SetColumn(timeLabel, 0);
            grid.Children.Add(timeLabel);

            // Handle_Toggled and the view model identify the slot by this ClassId.
            alertSwitch.ClassId = classId;
            alertSwitch.HorizontalOptions = switchOptions;
            Grid.SetRow(alertSwitch, 0);
            Grid.SetColumn(alertSwitch, 1);
            Grid.SetRowSpan(alertSwitch, 3);
            // This is the subscription that SetSwitch removes and restores around programmatic
            // changes.
            alertSwitch.Toggled += Handle_Toggled;
            grid.Children.Add(alertSwitch);

            var editLabel = new Label
            {
                ClassId = classId,
                Text = "Tap here to edit",
                FontSize = 14,
                FontFamily = "OpenSansRegular",
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = FindResource<Color>("LightBilberry")
            };
            editLabel.SetBinding(VisualElement.IsVisibleProperty, editVisiblePath);
            Grid.SetRow(editLabel, 2);
            Grid.SetColumn(editLabel, 0);
            var editTap = new TapGestureRecognizer();
            editTap.Tapped += EditBtnClicked;
            editLabel.GestureRecognizers.Add(editTap);
            grid.Children.Add(editLabel);

            panel.Children.Add(grid);
            return panel;
        }

        /// <summary>
        /// The page's own dictionary takes precedence; otherwise the key is looked up in the
        /// application resources, and the stored value is cast to T.
        /// </summary>
        private T FindResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }
    }
}
