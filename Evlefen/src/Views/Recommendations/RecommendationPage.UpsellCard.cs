/*
 * Builds an upsell product card in code for the recommendation page, showing an image, a name,
 * three description lines, a price and an ADD tap target. Every field binds to a path on the
 * card's own binding context, which is a product item. Tapping ADD runs the AddUpsellProduct
 * command from the page's binding context and passes the card's item to it. Colors come from the
 * page's resources first and then from the application's.
 */
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace Evlefen.Views.Recommendations
{
    public partial class RecommendationPage : BaseContentPage
    {
        /// <summary>
        /// The returned view has no binding context of its own, so the caller must assign a product
        /// item for paths such as "Imagepath" and "Unitprice" to resolve.
        /// </summary>
        View CreateUpsellCard()
        {
                var productImage = new SvgCachedImage
                {
                    HorizontalOptions = LayoutOptions.Center
                };
                productImage.SetBinding(SvgCachedImage.SourceProperty, "Imagepath");

                var productName = new Label
                {
                    TextColor = GetResourceColor("Bilberry"),
                    FontFamily = "OpenSansSemiBold",
                    FontSize = 16,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                productName.SetBinding(Label.TextProperty, "ProductName");

                var unitPrice = new Label
                {
                    TextColor = GetResourceColor("Bilberry"),
                    FontFamily = "OpenSansBold"
                };
                // The format only adds a dollar sign before the value, so a Unitprice of 12.5
                // shows as "$12.5" with no rounding or padding.
                unitPrice.SetBinding(Label.TextProperty, new Binding("Unitprice", stringFormat: "${0}"));

                var addTap = new TapGestureRecognizer();
                // The source is the page rather than the card, because the card's context is the
                // product item, which does not hold the command; the path goes through the page's
                // BindingContext to its view model.
                addTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddUpsellProduct", source: this));
                // The path "." binds to the card's whole context object, so the command receives
                // the product item itself.
                addTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                // The 30-unit right margin and the fixed 250 width space cards evenly, and
                // EndAndExpand on the price row pushes it to the bottom of the card.
                return new StackLayout
                {
                    BackgroundColor = Color.White,
                    Margin = new Thickness(0, 0, 30, 0), 
                    Padding = new Thickness(20),
                    WidthRequest = 250,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Children =
                    {
                        productImage,
                        productName,
                        new StackLayout
                        {
                            Margin = new Thickness(0, 10, 0, 0),
                            Orientation = StackOrientation.Vertical,
                            HorizontalOptions = LayoutOptions.Center,
                            Children =
                            {
                                CreateDescriptionLabel("TitleDesc1"),
                                CreateDescriptionLabel("TitleDesc2"),
                                CreateDescriptionLabel("TitleDesc3")
                            }
                        },
                       new StackLayout
                       {
                            Margin = new Thickness(0, 20, 0, 0),
                            Orientation = StackOrientation.Horizontal,
                            FlowDirection =FlowDirection.LeftToRight,
                            VerticalOptions=LayoutOptions.EndAndExpand, 
                            Children=
                            {
                                unitPrice,
                                new Label
                                {
                                    TextColor = GetResourceColor("HyperLinkBlue"),
                                    FontFamily="OpenSansSemiBold",
                                    FontSize=16,
                                    HorizontalOptions=LayoutOptions.EndAndExpand,
                                    Text = "ADD",
                                    GestureRecognizers =
                                        {
                                        addTap
                                        },
                                }
                            }
                        }
                    }
                };
        }

        /// <summary>
        /// Each call makes a fresh label bound to the given path on the card's context, so the
        /// three description rows keep the same style.
        /// </summary>
        Label CreateDescriptionLabel(string path)
        {
            var label = new Label
            {
                TextColor = GetResourceColor("Bilberry"),
                FontFamily = "OpenSansRegular",
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        Color GetResourceColor(string key)
        {
            // A key on the page takes precedence over the application-wide key of the same name.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Color)value;
            // The value is cast to Color without a check, so a resource of any other type throws
            // here.
            return (Color)Application.Current.Resources[key];
        }
    }
}
