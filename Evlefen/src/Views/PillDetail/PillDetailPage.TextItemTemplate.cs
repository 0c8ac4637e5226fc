/*
 * Builds the template for a list of plain strings: each item gets a padded StackLayout holding one
 * navy label whose text is bound to the item itself.
 */
using Xamarin.Forms;

using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.ComponentModel.Design;


namespace Evlefen.Views.PillDetail
{
    public partial class PillDetailPage : BaseContentPage
    {
        private DataTemplate CreateTextItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var itemLayout = new StackLayout
                {
                    Padding = new Thickness(20, 10, 10, 0)
                };

                var itemLabel = new Label
                {
                    TextColor = (Color)Xamarin.Forms.Application.Current.Resources["NavyBlue"],
                    FontFamily = "Gotham-Book",
                    LineHeight = 1.2,
                    FontSize = 18
                };
                // The "." path binds to the whole binding context, so each item must be the text
                // itself.
                itemLabel.SetBinding(Label.TextProperty, ".");

                itemLayout.Children.Add(itemLabel);
                return itemLayout;
            });
        }
    }
}
