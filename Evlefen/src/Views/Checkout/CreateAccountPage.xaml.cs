/*
 * Creates the account-creation page, binds it to a view model that is handed the page itself, and
 * pads the outer layout using stored safe-area insets on iOS.
 */
using Evlefen.ViewModels.Checkout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Checkout
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CreateAccountPage : BaseContentPage
	{
		CreateAccountViewModel createAccountViewModel;

		public CreateAccountPage()
		{
			InitializeComponent();

			createAccountViewModel = new CreateAccountViewModel(this);
			BindingContext = createAccountViewModel;

			if (Device.RuntimePlatform == Device.iOS)
			{
				// Missing settings default to 0.0, which leads to the uniform 20 padding.
				var IPhoneXBottomInset = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeBottom", 0.0);
				var IPhoneXTopInset = DependencyService.Get<ISettingsService>().GetValueOrDefault("IPhoneXSafeTop", 0.0);

				// Only a positive bottom inset applies the stored insets vertically; for example,
				// top 44 and bottom 34 give Thickness(20, 44, 20, 34).
				if (IPhoneXBottomInset > 0)
					ParentLayout.Padding = new Thickness(20, IPhoneXTopInset, 20, IPhoneXBottomInset);
				else
					ParentLayout.Padding = new Thickness(20);
			}
			else
			{
				ParentLayout.Padding = new Thickness(20);
			}

		}
	}
}
