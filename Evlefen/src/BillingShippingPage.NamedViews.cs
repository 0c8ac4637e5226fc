/*
 * Loads the page's markup at runtime and copies each named element into its field, typing both
 * state pickers as labels and both zip fields as custom entries.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    public partial class BillingShippingPage : Evlefen.Views.BaseContentPage
    {
        private void __InitComponentRuntime()
        {
          // This must run first, because the named elements can only be found after the markup has
          // been loaded into this page.
          this.LoadFromXaml(typeof(BillingShippingPage));
          this.BillShipPage = this.FindByName<Evlefen.Views.BaseContentPage>(nameof (BillShipPage));
          this.MainScroll = this.FindByName<ScrollView>(nameof (MainScroll));
          this.ParentLayout = this.FindByName<StackLayout>(nameof (ParentLayout));
          this.StatePicker = this.FindByName<Label>(nameof (StatePicker));
          this.ShippingZipCodeEntry = this.FindByName<CustomEntry>(nameof (ShippingZipCodeEntry));
          this.BillingStatePicker = this.FindByName<Label>(nameof (BillingStatePicker));
          this.BillingZipCodeEntry = this.FindByName<CustomEntry>(nameof (BillingZipCodeEntry));
        }
    }
}
