/*
 * Drives the payment-choice step of checkout and navigates through the page it is given: the next
 * command pushes the shipping page and the back command pops the current page.
 */
using System;
using System.Windows.Input;
using Evlefen.Views.Checkout;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Checkout
{
    public class ChoosePaymentViewModel : BaseViewModel
    {
        ChoosePaymentPage ChoosePaymentPageRef;
        /// <summary>
        /// Each read of this property builds a new Command that wraps the same pop.
        /// </summary>
        public ICommand ClickPaymentsBack => new Command(async () => await ExecuteClickChoosePaymentBack());
        public ICommand NextCommand => new Command(async () => await ChoosePaymentPageRef.Navigation.PushAsync(new AddShippingPage()));
        public ChoosePaymentViewModel(ChoosePaymentPage choosePaymentPage)
        {
            ChoosePaymentPageRef = choosePaymentPage;
        }
        async System.Threading.Tasks.Task ExecuteClickChoosePaymentBack()
        {
            await ChoosePaymentPageRef.Navigation.PopAsync();
        }
    }
}
