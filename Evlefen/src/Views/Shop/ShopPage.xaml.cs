/*
 * Builds a shop page that makes its view model from the given choice, binds to it, sets layout
 * padding from stored iOS safe-area insets, and fetches supplements whenever the page appears.
 */
using System;
using Evlefen.ViewModels.Shop;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Shop {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ShopPage : BaseContentPage {
		ShopViewModel ShopViewModel;
		public ShopPage (string choice)
		{
			InitializeComponent ();
			ShopViewModel = new ShopViewModel (this, choice);
			BindingContext = ShopViewModel;
			if (Device.RuntimePlatform == "iOS") {
				var bottomIphoneSafe = DependencyService.Get<ISettingsService> ().GetValueOrDefault ("IPhoneXSafeBottom", 0.0);
				var topIphoneSafe = DependencyService.Get<ISettingsService> ().GetValueOrDefault ("IPhoneXSafeTop", 0.0);
				// The stored top and bottom insets are used only when the bottom value is
				// positive; otherwise, and on other platforms, a uniform padding of 20 applies.
				if (bottomIphoneSafe > 0) {
					ParentLayout.Padding = new Thickness (20, topIphoneSafe, 20, bottomIphoneSafe);
				} else {
					ParentLayout.Padding = new Thickness (20);
				}
			} else {
				ParentLayout.Padding = new Thickness (20);
			}
		}

		protected async override void OnAppearing ()
		{
			base.OnAppearing ();
			// This runs on every appearance, not only the first.
			await ShopViewModel.GetTopOrAllSupplements ();
		}
	}
}
