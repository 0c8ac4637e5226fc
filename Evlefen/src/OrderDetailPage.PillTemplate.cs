/*
 * Builds the list cell template for pill rows: each cell is a white, left-padded row holding a
 * label bound to PillName, and that label is tinted with the NavyBlue resource from the page or
 * the application.
 */
using Evlefen.Helpers;
using Evlefen.ViewModels;
using Evlefen.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class OrderDetailPage : BaseContentPage
	{
		DataTemplate CreatePillItemTemplate ()
		{
			return new DataTemplate (() => {
				var label = new Label {
					FontSize = 14,
					FontFamily = "Gotham-Medium",
					VerticalOptions = LayoutOptions.Center
				};
				label.SetBinding (Label.TextProperty, "PillName");
				// If neither dictionary has NavyBlue, the label keeps its default text color.
				if (TryFindResource ("NavyBlue", out var navyBlue))
					label.TextColor = (Color)navyBlue;

				var layout = new StackLayout {
					Padding = new Thickness (50, 0, 0, 0),
					BackgroundColor = Color.White
				};
				layout.Children.Add (label);

				return new ViewCell { View = layout };
			});
		}

		bool TryFindResource (string key, out object value)
		{
			// Page resources win over application resources that share the same key.
			if (Resources != null && Resources.TryGetValue (key, out value))
				return true;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
				return true;
			value = null;
			return false;
		}
	}
}
