/*
 * Code-behind for a checkout page that gathers shipping and billing addresses, with its logic in
 * an AddShippingViewModel. The page passes itself to that view model and offers helpers to unfocus
 * the state picker, jump to the top and switch the zip-code keyboards.
 */
using System;
using Evlefen.ViewModels;
using Evlefen.ViewModels.Checkout;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Checkout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddShippingPage : BaseContentPage
    {
        AddShippingViewModel addShippingViewModel;

        public AddShippingPage()
        {
            InitializeComponent();

            // The view model is created after InitializeComponent, so the named controls already
            // exist, and it gets this page as a reference.
            addShippingViewModel = new AddShippingViewModel(this);

            BindingContext = addShippingViewModel;
        }

        public void HideStatePicker()
        {
            StatePicker.Unfocus();
        }

        public async System.Threading.Tasks.Task SetScroll()
        {
            // Passing false jumps straight to the top with no animation.
            await MainScroll.ScrollToAsync(0, 0, false);
        }

        protected override bool OnBackButtonPressed()
        {
            addShippingViewModel.ExecuteClickAddShippingBillingBack();

            // Returning true stops the default back navigation, leaving back handling to the view
            // model.
            return true;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // CanNavigateBack is checked before ShouldRefresh, and countries load only when
            // neither is set.
            if (Config.CanNavigateBack)
            {
                addShippingViewModel.ShowShippingLayout = true;
                addShippingViewModel.ShowBillingLayout = false;
            }
            else if (Config.ShouldRefresh)
            {
                addShippingViewModel.ShowShippingLayout = false;
                addShippingViewModel.ShowBillingLayout = true;
            }
            else
            {
                await addShippingViewModel.GetCountriesData();
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive "Shipping" targets the shipping entry, so "shipping"
        /// changes the billing entry, and null throws.
        /// </summary>
        internal void SetNumericKeyboardZipCode(bool showNumeric, string billingOrShipping)
        {
            if (showNumeric)
            {
                if (billingOrShipping.Equals("Shipping"))
                {
                    ShippingZipCodeEntry.Keyboard = Keyboard.Numeric;   
                }
                else
                {
                    BillingZipCodeEntry.Keyboard = Keyboard.Numeric;
                }
            }
            else
            {
                if (billingOrShipping.Equals("Shipping"))
                {
                    ShippingZipCodeEntry.Keyboard = Keyboard.Default;
                }
                else
                {
                    BillingZipCodeEntry.Keyboard = Keyboard.Default;
                }
            }
        }
    }
}
