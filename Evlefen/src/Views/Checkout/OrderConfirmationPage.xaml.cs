/*
 * Sets up the order confirmation screen by giving the products layout its item template, then
 * building a view model from the address, card number and transaction ID and binding the page to
 * it.
 */
using Xamarin.Forms;
using Evlefen.ViewModels.Checkout;

namespace Evlefen.Views.Checkout
{
    public partial class OrderConfirmationPage : BaseContentPage
    {
        OrderConfirmationViewModel orderConfirmationViewModel;
        public OrderConfirmationPage(string formattedAddress, string cardNumber, string transactionId)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates ProductsLayout from the XAML.
            BindableLayout.SetItemTemplate(ProductsLayout, CreateProtocolItemTemplate());

            // The page passes itself as the first argument.
            orderConfirmationViewModel = new OrderConfirmationViewModel(this, formattedAddress, cardNumber, transactionId);

            BindingContext = orderConfirmationViewModel;
        }
    }
}
