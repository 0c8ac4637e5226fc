/*
 * Builds the order-placing screen from a shipping address and submitted card details, handing both
 * and the page itself to a view model that becomes its binding context.
 */
using Evlefen.BusinessObjects.Model.Address;
using Evlefen.BusinessObjects.Model.Payment;
using Evlefen.ViewModels.Checkout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Checkout
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlaceOrderPage : BaseContentPage
    {
        PlaceOrderViewModel placeOrderViewModel;

        public PlaceOrderPage(CustomerAddressModel shippingDetails, SubmitCardDetailsRequestModel cardDetailsModel)
        {
            // Must run first, since it creates ProductsLayout, which the template call uses.
            InitializeComponent();
            placeOrderViewModel = new PlaceOrderViewModel(shippingDetails, cardDetailsModel, this);
            BindableLayout.SetItemTemplate(ProductsLayout, CreateProtocolItemTemplate());
            // Assigned last, after the product template is in place.
            this.BindingContext = placeOrderViewModel;
        }
    }
}
