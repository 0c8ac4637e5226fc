/*
 * Sets a white background at construction, then pushes a new landing tabbed page onto the
 * navigation stack whenever this page appears.
 */
using Evlefen.Views.Landing;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.SecondSplash
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SecondSplashPage : BaseContentPage
	{
		public SecondSplashPage()
		{
			InitializeComponent();

			this.BackgroundColor = Color.White;
		}

		protected override void OnAppearing()
		{

			// OnAppearing runs on every appearance, so each return to this page pushes another
			// landing page.
			Navigation.PushAsync(new LandingTabbedPage());

		}
	}
}
