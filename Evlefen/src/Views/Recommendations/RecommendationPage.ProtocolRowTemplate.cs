/*
 * Builds one list row for a protocol recommendation: a bottom-padded stack holding a two-column
 * grid with the protocol name on the left and its price on the right. Both labels take their text
 * from bindings on the row's binding context, and their color from the first resource dictionary
 * that defines the key. Each label gets two data triggers that dim it to 0.2 opacity when Active
 * matches "0" and restore full opacity when it matches "1". CreateRow is the entry point and uses
 * FindColor and CreateActiveTrigger for the shared styling.
 */
using Xamarin.Forms;

namespace Evlefen.Views.Recommendations {

    public partial class RecommendationPage : BaseContentPage {

        /// <summary>
        /// Set parentValues and root before CreateRow so local resources can override application
        /// ones; when both are null, colors come only from the application dictionary.
        /// </summary>
        private sealed class ProtocolRowTemplate {
            internal object[] parentValues;
            internal RecommendationPage root;

            internal object CreateRow() {
                var stackLayout = new StackLayout {
                    Padding = new Thickness(0, 0, 0, 10)
                };

                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // The name column gets two thirds of the width and the price column one third, so
                // 300 units split into 200 and 100.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var protocolLabel = new Label {
                    TextTransform = TextTransform.Uppercase,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = FindColor("Bilberry"),
                    FontSize = 16,
                    FontFamily = "OpenSansSemiBold"
                };
                Grid.SetRow(protocolLabel, 0);
                Grid.SetColumn(protocolLabel, 0);
                protocolLabel.SetBinding(Label.TextProperty, new Binding("ProtocolName"));
                protocolLabel.Triggers.Add(CreateActiveTrigger("0", 0.2));
                protocolLabel.Triggers.Add(CreateActiveTrigger("1", 1d));
                grid.Children.Add(protocolLabel);

                var priceLabel = new Label {
                    TextColor = FindColor("Bilberry"),
                    FontSize = 16,
                    FontFamily = "OpenSansSemiBold",
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(priceLabel, 0);
                Grid.SetColumn(priceLabel, 1);
                // The binding's format string prefixes the value, so a Price of 12.5 shows as
                // "$12.5".
                priceLabel.SetBinding(Label.TextProperty, new Binding("Price", stringFormat: "${0}"));
                priceLabel.Triggers.Add(CreateActiveTrigger("0", 0.2));
                priceLabel.Triggers.Add(CreateActiveTrigger("1", 1d));
                grid.Children.Add(priceLabel);

                stackLayout.Children.Add(grid);
                return stackLayout;
            }

            /// <summary>
            /// The search checks parents in array order and takes the first match, then the page,
            /// then the application. The last lookup uses the indexer, so a key found nowhere
            /// throws, and a value that is not a Color fails the cast.
            /// </summary>
            private Color FindColor(string key) {
                if (parentValues != null) {
                    foreach (var parent in parentValues) {
                        if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value)) {
                            return (Color)value;
                        }
                    }
                }
                if (root != null && root.Resources.TryGetValue(key, out var rootValue)) {
                    return (Color)rootValue;
                }
                return (Color)Application.Current.Resources[key];
            }

            /// <summary>
            /// Each call builds a new trigger, so every label gets its own instances.
            /// </summary>
            private static DataTrigger CreateActiveTrigger(string active, double opacity) {
                var trigger = new DataTrigger(typeof(Label)) {
                    Binding = new Binding("Active"),
                    Value = active
                };
                trigger.Setters.Add(new Setter {
                    Property = VisualElement.OpacityProperty,
                    Value = opacity
                });
                return trigger;
            }
        }
    }
}
