/*
 * Builds the order-date screen in code as layers of one absolute layout: a scrolling column of
 * status text, date choices and buttons, then a picker, an alert and a grey overlay, each covering
 * the whole page. Later layers draw on top. Visibility, text and commands are bound by property
 * name, so each name must match the binding context.
 */
using FFImageLoading.Svg.Forms;
using Evlefen.Views;
using Evlefen.Views.ViewComponents.AlertControl;
using Xamarin.Forms;
using Xamarin.Plugin.Calendar.Controls;

namespace Evlefen
{
	public partial class SchedulePage : BaseContentPage
	{
		private StackLayout ParentLayout;
		private ScrollView scrollView;
		private StackLayout MainLayout;
		private Calendar CalendarControl;
		private TimePicker alertDatePicker;

		private void InitializeComponent()
		{
			var rootLayout = new AbsoluteLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			ParentLayout = new StackLayout
			{
				Spacing = 0,
				BackgroundColor = Color.White
			};
			AbsoluteLayout.SetLayoutBounds(ParentLayout, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(ParentLayout, AbsoluteLayoutFlags.All);

			scrollView = new ScrollView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			MainLayout = new StackLayout { BackgroundColor = Color.White };
			CalendarControl = new Calendar();
			alertDatePicker = new TimePicker();

			var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
			Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
			nameScope.RegisterName("ParentLayout", ParentLayout);
			if (ParentLayout.StyleId == null)
				ParentLayout.StyleId = "ParentLayout";
			nameScope.RegisterName("scrollView", scrollView);
			if (scrollView.StyleId == null)
				scrollView.StyleId = "scrollView";
			nameScope.RegisterName("MainLayout", MainLayout);
			if (MainLayout.StyleId == null)
				MainLayout.StyleId = "MainLayout";
			nameScope.RegisterName("CalendarControl", CalendarControl);
			if (CalendarControl.StyleId == null)
				CalendarControl.StyleId = "CalendarControl";
			nameScope.RegisterName("alertDatePicker", alertDatePicker);
			if (alertDatePicker.StyleId == null)
				alertDatePicker.StyleId = "alertDatePicker";

			// Back button
			var backImageView = new StackLayout { Orientation = StackOrientation.Horizontal };
			var backImage = new SvgCachedImage
			{
				Source = "resource://Evlefen.Images.arrow-light-blue-back.svg",
				HeightRequest = 25,
				HorizontalOptions = LayoutOptions.Start
			};
			var backTapGesture = new TapGestureRecognizer();
			backTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "ClickBack");
			backImage.GestureRecognizers.Add(backTapGesture);
			backImageView.Children.Add(backImage);
			ParentLayout.Children.Add(backImageView);

			// Page title
			var titleLabel = new Label
			{
				Margin = new Thickness(0, 20, 0, 0),
				Text = "Change Order Date",
				TextColor = ResourceColor("Bilberry"),
				FontFamily = "OpenSansBold",
				FontSize = 30
			};
			ParentLayout.Children.Add(titleLabel);

			scrollView.SetBinding(VisualElement.IsVisibleProperty, "ShowMainLayout");

			// Last processed order
			var processedLayout = new StackLayout
			{
				BackgroundColor = Color.FromHex("#F1F4F6"),
				Padding = new Thickness(10),
				Margin = new Thickness(0, 10, 0, 0)
			};
			var processedTrigger = new DataTrigger(typeof(StackLayout))
			{
				Binding = new Binding("LastOrderProcessedDateTxt"),
				Value = ""
			};
			processedTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
			processedLayout.Triggers.Add(processedTrigger);

			var processedLabel = new Label
			{
				FontFamily = "OpenSansBold",
				FontSize = 18,
				TextColor = ResourceColor("Bilberry")
			};
			var processedText = new FormattedString();
			processedText.Spans.Add(new Span { Text = "Your last order date was processed and charged on " });
			var processedDateSpan = new Span();
			processedDateSpan.SetBinding(Span.TextProperty, "LastOrderProcessedDateTxt");
			processedText.Spans.Add(processedDateSpan);
			processedLabel.FormattedText = processedText;
			processedLayout.Children.Add(processedLabel);
			MainLayout.Children.Add(processedLayout);

			// No order scheduled
			var endOrderLayout = new StackLayout { Margin = new Thickness(0, 20, 0, 0) };
			endOrderLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowBeginChatAutoShipOff");
			var orderEndedLabel = new Label
			{
				FontFamily = "OpenSansBold",
				FontSize = 20,
				TextColor = ResourceColor("Bilberry")
			};
			var orderEndedText = new FormattedString();
			orderEndedText.Spans.Add(new Span { Text = "You don't have any orders scheduled. Please reach out to our nutritionists. " });
			var beginChatSpan = new Span
			{
				Text = "Begin Chat",
				TextDecorations = TextDecorations.Underline,
				TextColor = ResourceColor("HyperLinkBlue")
			};
			var chatTapGesture = new TapGestureRecognizer();
			chatTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "StartChat");
			beginChatSpan.GestureRecognizers.Add(chatTapGesture);
			orderEndedText.Spans.Add(beginChatSpan);
			orderEndedLabel.FormattedText = orderEndedText;
			endOrderLayout.Children.Add(orderEndedLabel);
			MainLayout.Children.Add(endOrderLayout);

			// Next order date
			var nextOrderLayout = new StackLayout { Margin = new Thickness(0, 10, 0, 0) };
			nextOrderLayout.SetBinding(VisualElement.IsVisibleProperty, "HideAutoShipLabels");
			var nextOrderLabel = new Label
			{
				FontFamily = "OpenSansBold",
				FontSize = 20,
				TextColor = ResourceColor("Bilberry")
			};
			var nextOrderText = new FormattedString();
			nextOrderText.Spans.Add(new Span { Text = "Your next order is scheduled to be processed and charged on " });
			var nextOrderDateSpan = new Span();
			nextOrderDateSpan.SetBinding(Span.TextProperty, "TrueOrderDateTxt");
			nextOrderText.Spans.Add(nextOrderDateSpan);
			nextOrderLabel.FormattedText = nextOrderText;
			nextOrderLayout.Children.Add(nextOrderLabel);
			MainLayout.Children.Add(nextOrderLayout);

			// Last day for changes
			var orderEodLayout = new StackLayout { Margin = new Thickness(0, 10, 0, 0) };
			orderEodLayout.SetBinding(VisualElement.IsVisibleProperty, "HideAutoShipLabels");
			var orderEodLabel = new Label
			{
				FontFamily = "OpenSansRegular",
				FontSize = 18,
				TextColor = ResourceColor("Bilberry")
			};
			var orderEodText = new FormattedString();
			orderEodText.Spans.Add(new Span { Text = "You can make changes to your order until " });
			var lastDayDateSpan = new Span();
			lastDayDateSpan.SetBinding(Span.TextProperty, "LastDayDateTxt");
			orderEodText.Spans.Add(lastDayDateSpan);
			orderEodText.Spans.Add(new Span { Text = ". Your shipment is estimated to arrive within 7-10 business days of the order date." });
			orderEodLabel.FormattedText = orderEodText;
			orderEodLayout.Children.Add(orderEodLabel);
			MainLayout.Children.Add(orderEodLayout);

			// Last order's tracking
			var trackingLayout = new StackLayout { Margin = new Thickness(0, 10, 0, 0) };
			trackingLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowTrackingView");
			var trackingLabel = new Label
			{
				FontFamily = "OpenSansRegular",
				FontSize = 18,
				TextColor = ResourceColor("HyperLinkBlue"),
				TextDecorations = TextDecorations.Underline
			};
			trackingLabel.SetBinding(Label.TextProperty, new Binding("TrackingNumber", stringFormat: "Track your last order: {0}"));
			trackingLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowTrackingLabel");
			var trackingTap = new TapGestureRecognizer();
			trackingTap.SetBinding(TapGestureRecognizer.CommandProperty, "TrackingClicked");
			trackingTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "TrackingUrl");
			trackingLabel.GestureRecognizers.Add(trackingTap);
			trackingLayout.Children.Add(trackingLabel);
			MainLayout.Children.Add(trackingLayout);

			// Change order date button
			var changeOrderButton = new Button
			{
				Text = "CHANGE ORDER DATE",
				Margin = new Thickness(0, 15, 0, 0),
				FontSize = 18,
				FontFamily = "OpenSansBold",
				BackgroundColor = ResourceColor("CoralPrimary"),
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = new OnIdiom<double> { Phone = 60, Tablet = 50 }
			};
			changeOrderButton.SetBinding(VisualElement.IsVisibleProperty, "ShowChangeOrderButton");
			changeOrderButton.SetBinding(Button.CommandProperty, "ChangeOrderDateTapped");
			MainLayout.Children.Add(changeOrderButton);

			// Change order date panel
			var changeOrderDateFrame = new Frame
			{
				HasShadow = false,
				BorderColor = Color.FromHex("#E7EAEE"),
				Padding = new Thickness(10, 15),
				Margin = new Thickness(0, 10, 0, 0)
			};
			changeOrderDateFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowChangeOrderLayout");
			var changeOrderDateLayout = new StackLayout { Spacing = 10 };

			var changeOrderDateTitle = new Label
			{
				Text = "Change order date",
				FontFamily = "OpenSansBold",
				FontSize = 22,
				TextColor = ResourceColor("Bilberry")
			};
			changeOrderDateLayout.Children.Add(changeOrderDateTitle);

			// Delay by one week
			var oneWeekLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
			var oneWeekTapGesture = new TapGestureRecognizer { CommandParameter = "1week" };
			oneWeekTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "SelectedOrderDate");
			oneWeekLayout.GestureRecognizers.Add(oneWeekTapGesture);
			var radioOneWeekImg = new SvgCachedImage
			{
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 30,
				WidthRequest = 30
			};
			radioOneWeekImg.SetBinding(SvgCachedImage.SourceProperty, "OneWeekRadioBtn");
			oneWeekLayout.Children.Add(radioOneWeekImg);
			var oneWeekTextLayout = new StackLayout();
			var oneWeekLabel = new Label
			{
				Text = "Delay order by 1 week",
				FontFamily = "OpenSansRegular",
				FontSize = 18,
				TextColor = ResourceColor("Bilberry"),
				VerticalOptions = LayoutOptions.Center
			};
			oneWeekTextLayout.Children.Add(oneWeekLabel);
			var oneWeekChargeLabel = new Label
			{
				FontSize = 16,
				TextColor = ResourceColor("Bilberry")
			};
			var oneWeekChargeText = new FormattedString();
			oneWeekChargeText.Spans.Add(new Span { Text = "Payment will be charged ", FontFamily = "OpenSansRegular" });
			var oneWeekDateSpan = new Span { FontFamily = "OpenSansBold" };
			oneWeekDateSpan.SetBinding(Span.TextProperty, "OneWeekPushDate");
			oneWeekChargeText.Spans.Add(oneWeekDateSpan);
			oneWeekChargeLabel.FormattedText = oneWeekChargeText;
			oneWeekTextLayout.Children.Add(oneWeekChargeLabel);
			oneWeekLayout.Children.Add(oneWeekTextLayout);
			changeOrderDateLayout.Children.Add(oneWeekLayout);

			changeOrderDateLayout.Children.Add(new BoxView
			{
				HeightRequest = 1,
				BackgroundColor = Color.FromHex("#E7EAEE")
			});

			// Delay by two weeks
			var twoWeekLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Margin = new Thickness(0, 10, 0, 10)
			};
			var twoWeekTapGesture = new TapGestureRecognizer { CommandParameter = "2weeks" };
			twoWeekTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "SelectedOrderDate");
			twoWeekLayout.GestureRecognizers.Add(twoWeekTapGesture);
			var radioTwoWeekImg = new SvgCachedImage
			{
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 30,
				WidthRequest = 30
			};
			radioTwoWeekImg.SetBinding(SvgCachedImage.SourceProperty, "TwoWeekRadioBtn");
			twoWeekLayout.Children.Add(radioTwoWeekImg);
			var twoWeekTextLayout = new StackLayout();
			var twoWeekLabel = new Label
			{
				Text = "Delay order by 2 weeks",
				FontFamily = "OpenSansRegular",
				FontSize = 18,
				TextColor = ResourceColor("Bilberry"),
				VerticalOptions = LayoutOptions.Center
			};
			twoWeekTextLayout.Children.Add(twoWeekLabel);
			var twoWeekChargeLabel = new Label
			{
				FontSize = 16,
				TextColor = ResourceColor("Bilberry")
			};
			var twoWeekChargeText = new FormattedString();
			twoWeekChargeText.Spans.Add(new Span { Text = "Payment will be charged ", FontFamily = "OpenSansRegular" });
			var twoWeekDateSpan = new Span { FontFamily = "OpenSansBold" };
			twoWeekDateSpan.SetBinding(Span.TextProperty, "TwoWeeksPushDate");
			twoWeekChargeText.Spans.Add(twoWeekDateSpan);
			twoWeekChargeLabel.FormattedText = twoWeekChargeText;
			twoWeekTextLayout.Children.Add(twoWeekChargeLabel);
			twoWeekLayout.Children.Add(twoWeekTextLayout);
			changeOrderDateLayout.Children.Add(twoWeekLayout);

			changeOrderDateLayout.Children.Add(new BoxView
			{
				HeightRequest = 1,
				BackgroundColor = Color.FromHex("#E7EAEE")
			});

			// Custom date
			var customOrderLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Margin = new Thickness(0, 10, 0, 0)
			};
			var customTapGesture = new TapGestureRecognizer { CommandParameter = "Custom" };
			customTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "SelectedOrderDate");
			customOrderLayout.GestureRecognizers.Add(customTapGesture);
			var radioCustomWeekImg = new SvgCachedImage
			{
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 30,
				WidthRequest = 30
			};
			radioCustomWeekImg.SetBinding(SvgCachedImage.SourceProperty, "CustomWeekRadioBtn");
			customOrderLayout.Children.Add(radioCustomWeekImg);

			var customOrderFrameLayout = new StackLayout();
			var customOrderDateFrame = new Frame
			{
				BorderColor = Color.FromHex("#E7EAEE"),
				Padding = new Thickness(20),
				HasShadow = false,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			var customOrderInnerLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 10
			};
			var customOrderDateLabel = new Label
			{
				FontSize = 18,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = ResourceColor("Bilberry")
			};
			customOrderDateLabel.SetBinding(Label.TextProperty, "CustomOrderDateTxt");
			customOrderInnerLayout.Children.Add(customOrderDateLabel);
			var customOrderArrow = new SvgCachedImage
			{
				WidthRequest = 15,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(0, 5, 0, 0),
				Source = "resource://Evlefen.Images.arrow-navy-down.svg"
			};
			customOrderInnerLayout.Children.Add(customOrderArrow);
			customOrderDateFrame.Content = customOrderInnerLayout;
			customOrderFrameLayout.Children.Add(customOrderDateFrame);
			customOrderLayout.Children.Add(customOrderFrameLayout);
			changeOrderDateLayout.Children.Add(customOrderLayout);

			// Calendar
			var calendarLayout = new StackLayout();
			calendarLayout.SetBinding(VisualElement.IsVisibleProperty, "ShowCalenderLayout");
			CalendarControl.MonthLabelFontFamily = "OpenSansBold";
			CalendarControl.MonthLabelColor = ResourceColor("Bilberry");
			CalendarControl.ArrowSource = "resource://Evlefen.Images.arrow-navy-down.svg";
			CalendarControl.SelectedDayBackgroundColor = ResourceColor("CoralPrimary");
			CalendarControl.DeselectedDayTextColor = ResourceColor("Bilberry");
			CalendarControl.DaysTitleColor = ResourceColor("Bilberry");
			CalendarControl.VerticalOptions = LayoutOptions.FillAndExpand;
			CalendarControl.HorizontalOptions = LayoutOptions.FillAndExpand;
			CalendarControl.SetValue(Calendar.FooterSectionVisibleProperty, false);
			CalendarControl.SetValue(Calendar.ShowYearPickerProperty, false);
			CalendarControl.SetBinding(Calendar.DayTappedCommandProperty, "DayTapped");
			CalendarControl.SetBinding(Calendar.MinimumDateProperty, "MinDate");
			CalendarControl.SetBinding(Calendar.SelectedDateProperty, "NextOrderDate");
			CalendarControl.SetValue(Calendar.TodayOutlineColorProperty, Color.Transparent);
			CalendarControl.SetValue(Calendar.DisabledDayColorProperty, Color.FromHex("#C3CCD4"));
			CalendarControl.SetValue(Calendar.OtherMonthDayColorProperty, Color.FromHex("#C3CCD4"));
			CalendarControl.SetValue(Calendar.DayViewCornerRadiusProperty, 0f);
			calendarLayout.Children.Add(CalendarControl);
			changeOrderDateLayout.Children.Add(calendarLayout);

			// Update and cancel buttons
			var updateOrderButton = new Button
			{
				Text = "UPDATE ORDER DATE",
				FontSize = 18,
				FontFamily = "OpenSansBold",
				BackgroundColor = ResourceColor("CoralPrimary"),
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = new OnIdiom<double> { Phone = 60, Tablet = 50 }
			};
			updateOrderButton.SetBinding(VisualElement.IsVisibleProperty, "ShowUpdateOrderButton");
			updateOrderButton.SetBinding(Button.CommandProperty, "UpdateOrderDate");
			changeOrderDateLayout.Children.Add(updateOrderButton);

			var cancelButton = new Button
			{
				Text = "CANCEL",
				BorderWidth = 1,
				BorderColor = ResourceColor("CoralPrimary"),
				FontSize = 18,
				FontFamily = "OpenSansBold",
				BackgroundColor = Color.White,
				TextColor = ResourceColor("CoralPrimary"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = new OnIdiom<double> { Phone = 60, Tablet = 50 }
			};
			cancelButton.SetBinding(Button.CommandProperty, "CancelBtnTapped");
			changeOrderDateLayout.Children.Add(cancelButton);

			changeOrderDateFrame.Content = changeOrderDateLayout;
			MainLayout.Children.Add(changeOrderDateFrame);

			// Date dialog (auto-ship on) or restart (auto-ship off), and cancel of the shipment
			void AddActionButton(string text, string visibleWhen)
			{
				var button = new Button
				{
					Text = text,
					Margin = new Thickness(0, 15, 0, 0),
					FontSize = 18,
					FontFamily = "OpenSansBold",
					BackgroundColor = ResourceColor("CoralPrimary"),
					TextColor = Color.White,
					HeightRequest = new OnIdiom<double> { Phone = 60, Tablet = 50 }
				};
				button.SetBinding(VisualElement.IsVisibleProperty, visibleWhen);
				button.Clicked += OnTapGestureRecognizerTapped;
				MainLayout.Children.Add(button);
			}
			AddActionButton("PICK A DATE", "ShowCancelShipment");
			AddActionButton("RESTART SHIPMENT", "ShowBeginChatAutoShipOff");
			var cancelShipmentLabel = new Label
			{
				Text = "Cancel shipment",
				Margin = new Thickness(0, 20, 0, 20),
				HorizontalTextAlignment = TextAlignment.Center,
				FontFamily = "OpenSansRegular",
				FontSize = 18,
				TextColor = ResourceColor("Bilberry"),
				TextDecorations = TextDecorations.Underline
			};
			cancelShipmentLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowCancelShipment");
			var cancelShipmentTap = new TapGestureRecognizer();
			cancelShipmentTap.Tapped += OnTapCancelShipment;
			cancelShipmentLabel.GestureRecognizers.Add(cancelShipmentTap);
			MainLayout.Children.Add(cancelShipmentLabel);

			scrollView.Content = MainLayout;
			ParentLayout.Children.Add(scrollView);
			rootLayout.Children.Add(ParentLayout);

			// Date picker
			alertDatePicker.SetBinding(VisualElement.IsVisibleProperty, "ShowDatePicker");
			AbsoluteLayout.SetLayoutBounds(alertDatePicker, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(alertDatePicker, AbsoluteLayoutFlags.All);
			rootLayout.Children.Add(alertDatePicker);

			// Alert popup
			var alertPopup = new AlertView();
			alertPopup.SetBinding(VisualElement.IsVisibleProperty, "ShowAlertPopup");
			alertPopup.SetBinding(AlertView.TitleLblProperty, "AlertTitleText");
			alertPopup.SetBinding(AlertView.PrimaryMsgLblProperty, "AlertPrimaryMsgText");
			alertPopup.SetBinding(AlertView.SecondaryMsgLblProperty, "AlertSecondaryMsgText");
			alertPopup.SetBinding(AlertView.OkBtnCommandProperty, "AlertOkCommand");
			alertPopup.SetBinding(AlertView.CancelBtnCommandProperty, "AlertCancelCommand");
			alertPopup.SetBinding(AlertView.OkBtnTextProperty, "AlertOkBtnText");
			alertPopup.SetBinding(AlertView.CancelBtnTextProperty, "AlertCancelBtnText");
			AbsoluteLayout.SetLayoutBounds(alertPopup, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(alertPopup, AbsoluteLayoutFlags.All);
			rootLayout.Children.Add(alertPopup);

			// Grey overlay
			var grayoutLayout = new StackLayout { BackgroundColor = ResourceColor("GreyedOutColor") };
			grayoutLayout.SetBinding(VisualElement.IsVisibleProperty, "GrayOutPages");
			AbsoluteLayout.SetLayoutBounds(grayoutLayout, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(grayoutLayout, AbsoluteLayoutFlags.All);
			rootLayout.Children.Add(grayoutLayout);

			Content = rootLayout;
		}

		private Color ResourceColor(string key)
		{
			// Page resources take precedence over app-wide ones, and a key found in neither makes
			// the application indexer throw.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return (Color)value;
			return (Color)Application.Current.Resources[key];
		}
	}
}
