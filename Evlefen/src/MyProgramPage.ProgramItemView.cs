/*
 * Builds the view for one program item: a grid with the uppercased ProtocolName on the left and
 * the Price, prefixed with a dollar sign, on the right. Both labels dim when the bound Active
 * value is "0" and show fully at "1". Colors come from the page's resources first, then the
 * application's.
 */
using Xamarin.Forms;

namespace Evlefen
{
	public partial class MyProgramPage : Views.BaseContentPage
	{
		private View CreateProgramItemView()
		{
			// The 2* and 1* widths give the name two thirds of the row and the price one third.
			var grid = new Grid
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
				TextColor = FindColorResource("Bilberry"),
				FontSize = 16,
				FontFamily = "OpenSansSemiBold"
			};
			Grid.SetRow(nameLabel, 0);
			Grid.SetColumn(nameLabel, 0);
			nameLabel.SetBinding(Label.TextProperty, "ProtocolName");
			AddActiveTriggers(nameLabel);
			grid.Children.Add(nameLabel);

			var priceLabel = new Label
			{
				TextColor = FindColorResource("Bilberry"),
				FontSize = 16,
				FontFamily = "OpenSansSemiBold",
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow(priceLabel, 0);
			Grid.SetColumn(priceLabel, 1);
			// A Price of 12.5 displays as $12.5, with no rounding applied.
			priceLabel.SetBinding(Label.TextProperty, "Price", stringFormat: "${0}");
			AddActiveTriggers(priceLabel);
			grid.Children.Add(priceLabel);

			// The wrapper adds 10 units of bottom padding between items.
			return new StackLayout
			{
				Padding = new Thickness(0, 0, 0, 10),
				Children = { grid }
			};
		}

		/// <summary>
		/// If Active is neither "0" nor "1", no trigger applies and the label keeps its default
		/// opacity.
		/// </summary>
		private static void AddActiveTriggers(Label label)
		{
			label.Triggers.Add(new DataTrigger(typeof(Label))
			{
				Binding = new Binding("Active"),
				Value = "0",
				Setters =
				{
					new Setter { Property = VisualElement.OpacityProperty, Value = 0.2 }
				}
			});
			label.Triggers.Add(new DataTrigger(typeof(Label))
			{
				Binding = new Binding("Active"),
				Value = "1",
				Setters =
				{
					new Setter { Property = VisualElement.OpacityProperty, Value = 1.0 }
				}
			});
		}

		private Color FindColorResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return (Color)value;
			}
			// The application dictionary is indexed directly, so a key missing there throws, and a
			// non-Color value fails the cast.
			return (Color)Application.Current.Resources[key];
		}
	}
}
