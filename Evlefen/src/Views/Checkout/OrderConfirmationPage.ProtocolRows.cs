/*
 * Builds the data template for protocol rows on the order confirmation page. Each row is a padded
 * stack holding a two-column grid, with the bound name on the left in upper case and the bound
 * price on the right with a dollar sign. Colours come from the page's resources first and the
 * application's resources second.
 */
using Evlefen.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Checkout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderConfirmationPage : BaseContentPage
    {
        public OrderConfirmationPage()
        {
            InitializeComponent();
        }

        private DataTemplate CreateProtocolItemTemplate()
        {
            // The factory runs once for each item, so each row gets its own new labels and grid.
            return new DataTemplate(() =>
            {
                var itemLayout = new StackLayout
                {
                    Padding = new Thickness(0, 0, 0, 10)
                };

                // The star widths split the row 2:1, so on a 300-unit row the name gets 200 units
                // and the price gets 100.
                var itemGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };

                var nameLabel = new Label
                {
                    TextTransform = TextTransform.Uppercase,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = GetResourceColor("Bilberry"),
                    FontSize = 16,
                    FontFamily = "OpenSansSemiBold"
                };
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                nameLabel.SetBinding(Label.TextProperty, "ProtocolName");
                itemGrid.Children.Add(nameLabel);

                var priceLabel = new Label
                {
                    TextColor = GetResourceColor("Bilberry"),
                    FontSize = 16,
                    FontFamily = "OpenSansSemiBold",
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(priceLabel, 0);
                Grid.SetColumn(priceLabel, 1);
                // A ProtocolPrice of 12.5 shows as "$12.5", because the format adds the prefix but
                // does no rounding.
                priceLabel.SetBinding(Label.TextProperty, "ProtocolPrice", stringFormat: "${0}");
                itemGrid.Children.Add(priceLabel);

                itemLayout.Children.Add(itemGrid);
                return itemLayout;
            });
        }

        private Color GetResourceColor(string key)
        {
            // A key on the page takes precedence over the same key in the application's resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Color)value;

            // The indexer throws if the key is missing here as well, and the cast fails if the
            // value is not a Color.
            return (Color)Application.Current.Resources[key];
        }
    }
}
