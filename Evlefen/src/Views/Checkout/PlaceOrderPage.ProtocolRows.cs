/*
 * Builds the row template for a list of protocol items on the place-order page. Each row is a
 * two-column grid with the uppercase protocol name on the left and the dollar-prefixed price
 * right-aligned on the right, wrapped in a stack layout. Colors are looked up by key in the page's
 * resources first, then in the application's resources.
 */
using Evlefen.ViewModels;
using Evlefen.ViewModels.Payment;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Checkout
{
    public partial class PlaceOrderPage : BaseContentPage
    {
        private DataTemplate CreateProtocolItemTemplate()
        {
            // The factory runs for each row the template creates, so every row gets its own labels
            // and grid, bound to that item's properties.
            return new DataTemplate(() =>
            {
                var nameLabel = new Label
                {
                    TextTransform = TextTransform.Uppercase,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = GetResourceColor("Bilberry"),
                    FontSize = 16,
                    FontFamily = "OpenSansSemiBold"
                };
                nameLabel.SetBinding(Label.TextProperty, "ProtocolName");
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);

                var priceLabel = new Label
                {
                    TextColor = GetResourceColor("Bilberry"),
                    FontSize = 16,
                    FontFamily = "OpenSansSemiBold",
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                // The format only adds a dollar sign: a ProtocolPrice of 25 shows as "$25", with
                // no rounding or decimal places applied.
                priceLabel.SetBinding(Label.TextProperty, "ProtocolPrice", stringFormat: "${0}");
                Grid.SetRow(priceLabel, 0);
                Grid.SetColumn(priceLabel, 1);

                // With star widths 2 and 1, a row 300 units wide gives the name 200 and the price
                // 100.
                var grid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    }
                };
                grid.Children.Add(nameLabel);
                grid.Children.Add(priceLabel);

                return new StackLayout
                {
                    Padding = new Thickness(0, 0, 0, 10),
                    Children = { grid }
                };
            });
        }

        private Color GetResourceColor(string key)
        {
            // The page's own entry wins; the application dictionary is read only when the page has
            // no such key, and either value must be a Color for the cast.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Color)value;
            return (Color)Application.Current.Resources[key];
        }
    }
}
