/*
 * Builds the order detail screen in code: a full-screen SVG background, a stacked header, order
 * number and date, a grouped list of order items, and a fixed-height summary panel of totals.
 * Every label is bound by property path to the OrderDetailViewModel, which the constructor sets as
 * BindingContext after the views are built. Tapping a group header flips that group's Expanded
 * flag and asks the view model to rebuild the list content.
 */
using System;
using System.Linq;
using FFImageLoading.Svg.Forms;
using Evlefen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    public partial class OrderDetailPage : Views.BaseContentPage
    {
        private SvgCachedImage BGSVG;
        private StackLayout ParentLayout;
        private ListView GroupedView;
        readonly OrderDetailViewModel orderDetailViewModel;

        public OrderDetailPage(string transactionId)
        {
            // Builds the view tree first, so GroupedView and every binding exist before the
            // BindingContext is assigned.
            InitializeComponent();
            orderDetailViewModel = new OrderDetailViewModel(Navigation, this);
            BindingContext = orderDetailViewModel;
            // The returned task is discarded, so the constructor does not wait for the data to
            // load.
            _ = orderDetailViewModel.GetData(transactionId);
        }

        void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clears the selection after each tap so no row stays highlighted.
            GroupedView.SelectedItem = null;
        }

        /// <summary>
        /// A protocol header: tapping it opens or folds that protocol's pills.
        /// </summary>
        private object CreateGroupHeaderCell()
        {
            var titleLabel = new Label { FontFamily = "Gotham-Medium", FontSize = 18, TextColor = GetResourceColor("NavyBlue"), HorizontalOptions = LayoutOptions.StartAndExpand };
            titleLabel.SetBinding(Label.TextProperty, "Title");
            var priceLabel = new Label { FontFamily = "Gotham-Book", FontSize = 18, TextColor = GetResourceColor("NavyBlue") };
            priceLabel.SetBinding(Label.TextProperty, new Binding("Price", stringFormat: "${0}"));
            var header = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(20, 10), BackgroundColor = Color.White };
            header.Children.Add(titleLabel);
            header.Children.Add(priceLabel);
            var headerTap = new TapGestureRecognizer();
            headerTap.Tapped += (sender, e) =>
            {
                // The index comes from _expandedGroups but is used on _allGroups, so this relies
                // on a group sitting at the same position in both lists.
                int index = orderDetailViewModel._expandedGroups.IndexOf((OrderGroup)header.BindingContext);
                orderDetailViewModel._allGroups[index].Expanded = !orderDetailViewModel._allGroups[index].Expanded;
                // Only the flag is changed before this call; the rows shown change when
                // UpdateListContent runs.
                orderDetailViewModel.UpdateListContent();
            };
            header.GestureRecognizers.Add(headerTap);
            return new ViewCell { View = header };
        }

        /// <summary>
        /// Each item cell gets fresh content from the pill template.
        /// </summary>
        private object CreateOrderItemCell() => CreatePillItemTemplate().CreateContent();

        private void InitializeComponent()
        {
            var rootLayout = new AbsoluteLayout();

            BGSVG = new SvgCachedImage
            {
                Source = "resource://Evlefen.Images.background-light.svg",
                Aspect = FFImageLoading.Forms.Aspect.AspectFill
            };
            AbsoluteLayout.SetLayoutBounds(BGSVG, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(BGSVG, AbsoluteLayoutFlags.All);
            rootLayout.Children.Add(BGSVG);

            ParentLayout = new StackLayout { Spacing = 0 };
            AbsoluteLayout.SetLayoutBounds(ParentLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(ParentLayout, AbsoluteLayoutFlags.All);
            ParentLayout.Children.Add(new HeaderView());

            var contentLayout = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

            var orderInfoLayout = new StackLayout { Padding = new Thickness(20), Spacing = 10 };

            var orderNumberLabel = new Label { FontFamily = "Gotham-Book", FontSize = 16, TextColor = GetResourceColor("NavyBlue") };
            orderNumberLabel.SetBinding(Label.TextProperty, new Binding("OrderNumber", stringFormat: "Order #: {0}"));
            orderInfoLayout.Children.Add(orderNumberLabel);

            var orderDateLabel = new Label { FontFamily = "Gotham-Medium", FontSize = 16, TextColor = GetResourceColor("NavyBlue") };
            orderDateLabel.SetBinding(Label.TextProperty, "OrderDate");
            orderInfoLayout.Children.Add(orderDateLabel);

            contentLayout.Children.Add(orderInfoLayout);

            GroupedView = new ListView
            {
                SeparatorColor = Color.Transparent,
                GroupDisplayBinding = new Binding("Title"),
                IsGroupingEnabled = true,
                HasUnevenRows = true
            };
            GroupedView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "OrderDataList");
            GroupedView.ItemTapped += Handle_ItemTapped;
            GroupedView.GroupHeaderTemplate = new DataTemplate(CreateGroupHeaderCell);
            GroupedView.ItemTemplate = new DataTemplate(CreateOrderItemCell);
            contentLayout.Children.Add(GroupedView);

            ParentLayout.Children.Add(contentLayout);

            var summaryPanel = new StackLayout
            {
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 250,
                Padding = new Thickness(20, 0, 20, 0),
                BackgroundColor = Color.White
            };
            summaryPanel.Children.Add(new BoxView { HeightRequest = 1, BackgroundColor = GetResourceColor("NavyBlue") });

            var summaryOuterLayout = new StackLayout { Spacing = 2 };
            var summaryScroll = new ScrollView();
            var summaryLayout = new StackLayout();

            var subtotalRow = CreateSummaryRow("Subtotal", "Subtotal");
            subtotalRow.Spacing = 15;
            summaryLayout.Children.Add(subtotalRow);

            summaryLayout.Children.Add(CreateSummaryRow("Shipping", "Shipping"));
            summaryLayout.Children.Add(CreateSummaryRow("Sales Tax", "TaxAmount"));

            var dutiesRow = CreateSummaryRow("Duties", "DutiesAmount");
            dutiesRow.SetBinding(VisualElement.IsVisibleProperty, "ShowDutiesLbl");
            summaryLayout.Children.Add(dutiesRow);

            var discountRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            discountRow.SetBinding(VisualElement.IsVisibleProperty, "ShowDiscountLbl");
            var discountTitleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = "Discount",
                TextColor = GetResourceColor("NavyBlue"),
                FontSize = 16,
                FontFamily = "Gotham-Book"
            };
            var discountText = new FormattedString();
            discountText.Spans.Add(new Span { Text = "Discount", TextColor = Color.Red, FontSize = 16, FontFamily = "Gotham-Book" });
            var discountRateSpan = new Span();
            discountRateSpan.SetBinding(Span.TextProperty, "DiscountRate", BindingMode.OneWay);
            discountRateSpan.FontSize = 16;
            discountRateSpan.FontFamily = "Gotham-Book";
            discountRateSpan.TextColor = Color.Red;
            discountText.Spans.Add(discountRateSpan);
            discountTitleLabel.FormattedText = discountText;
            discountRow.Children.Add(discountTitleLabel);
            var discountAmountLabel = new Label { HorizontalOptions = LayoutOptions.EndAndExpand };
            discountAmountLabel.SetBinding(Label.TextProperty, "DiscountAmount", BindingMode.OneWay);
            discountAmountLabel.FontSize = 16;
            discountAmountLabel.FontFamily = "Gotham-Book";
            discountAmountLabel.TextColor = Color.Red;
            discountRow.Children.Add(discountAmountLabel);
            summaryLayout.Children.Add(discountRow);

            var additionalDiscountRow = CreateSummaryRow("Add. Discount", "ReferralDiscount");
            additionalDiscountRow.SetBinding(VisualElement.IsVisibleProperty, "ShowAddDiscountLbl");
            summaryLayout.Children.Add(additionalDiscountRow);

            summaryLayout.Children.Add(new BoxView { HeightRequest = 0.5, BackgroundColor = GetResourceColor("NavyBlue") });

            summaryLayout.Children.Add(CreateSummaryRow("Total", "GrandTotal", "TealColor", 22, "Gotham-Medium"));

            var refundRow = CreateSummaryRow("Refund", "RefundAmount");
            refundRow.SetBinding(VisualElement.IsVisibleProperty, "ShowRefundLbl");
            summaryLayout.Children.Add(refundRow);

            summaryScroll.Content = summaryLayout;
            summaryOuterLayout.Children.Add(summaryScroll);
            summaryPanel.Children.Add(summaryOuterLayout);
            summaryPanel.Children.Add(new BoxView { HeightRequest = 0.5, BackgroundColor = GetResourceColor("NavyBlue") });

            ParentLayout.Children.Add(summaryPanel);
            rootLayout.Children.Add(ParentLayout);

            Content = rootLayout;
        }

        /// <summary>
        /// Puts the fixed title on the left and the bound value on the right, both in one colour
        /// and font; for example, the Total row passes TealColor, size 22 and Gotham-Medium.
        /// </summary>
        private StackLayout CreateSummaryRow(string title, string valuePath, string colorKey = "NavyBlue", double fontSize = 16, string fontFamily = "Gotham-Book")
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = title,
                TextColor = GetResourceColor(colorKey),
                FontSize = fontSize,
                FontFamily = fontFamily
            };
            row.Children.Add(titleLabel);

            var valueLabel = new Label { HorizontalOptions = LayoutOptions.EndAndExpand };
            valueLabel.SetBinding(Label.TextProperty, valuePath);
            valueLabel.TextColor = GetResourceColor(colorKey);
            valueLabel.FontSize = fontSize;
            valueLabel.FontFamily = fontFamily;
            row.Children.Add(valueLabel);

            return row;
        }

        private static Color GetResourceColor(string key)
        {
            // The key must be in the application resources and must hold a Color for this cast to
            // succeed.
            return (Color)Application.Current.Resources[key];
        }
    }
}
