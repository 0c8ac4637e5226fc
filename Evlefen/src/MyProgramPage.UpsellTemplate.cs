/*
 * Builds, in code, the item template for the upsell product cards on the program page. Each card
 * binds an image, a name, three description lines and a price to properties of the item it shows.
 * An ADD label sends taps to the page's AddUpsellProduct command, passing that item. Colors are
 * looked up in the page's resources first, then in the application's.
 */
using FFImageLoading.Svg.Forms;
using Evlefen.CustomRenderers;
using Evlefen.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{    
    public partial class MyProgramPage : BaseContentPage
    {        
        private DataTemplate CreateUpsellProductTemplate()
        {
            // The factory runs each time the template makes a card, so every card gets its own
            // views, and bindings without a source resolve against that card's item.
            return new DataTemplate(() =>
            {
                var productImage = new SvgCachedImage
                {
                    HorizontalOptions = LayoutOptions.Center
                };
                productImage.SetBinding(SvgCachedImage.SourceProperty, "Imagepath");

                var productNameLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontFamily = "OpenSansSemiBold",
                    FontSize = 16,
                    TextColor = GetResourceColor("Bilberry")
                };
                productNameLabel.SetBinding(Label.TextProperty, "ProductName");

                var descriptionLayout = new StackLayout
                {
                    Margin = new Thickness(0, 10, 0, 0),
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.Center
                };
                descriptionLayout.Children.Add(CreateDescriptionLabel("TitleDesc1"));
                descriptionLayout.Children.Add(CreateDescriptionLabel("TitleDesc2"));
                descriptionLayout.Children.Add(CreateDescriptionLabel("TitleDesc3"));

                var priceLabel = new Label
                {
                    FontFamily = "OpenSansBold",
                    TextColor = GetResourceColor("Bilberry")
                };
                // The format prefixes the bound value, so a Unitprice of 9.5 is shown as "$9.5".
                priceLabel.SetBinding(Label.TextProperty, "Unitprice", stringFormat: "${0}");

                var addLabel = new Label
                {
                    Text = "ADD",
                    TextColor = GetResourceColor("HyperLinkBlue"),
                    FontSize = 16,
                    FontFamily = "OpenSansSemiBold",
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                var addTap = new TapGestureRecognizer();
                // The command lives on the page's BindingContext, not on the item, so the binding
                // source is the element named "MyProgramPg" instead of the card's item.
                addTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.AddUpsellProduct", source: this.FindByName<Element>("MyProgramPg")));
                // The "." path passes the whole bound item as the parameter, so the command knows
                // which product was tapped.
                addTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                addLabel.GestureRecognizers.Add(addTap);

                var priceLayout = new StackLayout
                {
                    Margin = new Thickness(0, 20, 0, 0),
                    Orientation = StackOrientation.Horizontal,
                    FlowDirection = FlowDirection.LeftToRight,
                    VerticalOptions = LayoutOptions.EndAndExpand
                };
                priceLayout.Children.Add(priceLabel);
                priceLayout.Children.Add(addLabel);

                // The card has a fixed 250 width request and 30 units of margin on its right.
                var card = new StackLayout
                {
                    BackgroundColor = Color.White,
                    Margin = new Thickness(0, 0, 30, 0),
                    Padding = new Thickness(20),
                    WidthRequest = 250,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                card.Children.Add(productImage);
                card.Children.Add(productNameLabel);
                card.Children.Add(descriptionLayout);
                card.Children.Add(priceLayout);
                return card;
            });
        }

        /// <summary>
        /// Makes one centered description line bound to the given property path of the item.
        /// </summary>
        private Label CreateDescriptionLabel(string path)
        {
            var label = new Label
            {
                FontFamily = "OpenSansRegular",
                TextColor = GetResourceColor("Bilberry"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 14
            };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// A key found in the page's own resources takes precedence over the application-wide
        /// dictionary.
        /// </summary>
        private Color GetResourceColor(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Color)value;
            return (Color)Application.Current.Resources[key];
        }
	}
}
