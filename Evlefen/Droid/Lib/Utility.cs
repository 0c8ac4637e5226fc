using Android.Graphics;
using Android.Widget;

namespace Evlefen.Lib
{
	public static class Utility
	{
		/// Gives a text view (field, button, label) the app's typeface
		public static void SetFont(TextView view)
		{
			view.Typeface = Typeface.SansSerif;
		}
	}
}
