/*
 * Shows the order review for the address and card handed over by the add-shipping step, then
 * places the order. The constructor formats the address, masks the card number and starts
 * GetCartDetails without waiting; that call fills the product list and the charge strings.
 * ExecutePlaceOrder sends those same strings back with the full card details kept in cardDetails,
 * so the totals sent are whatever the cart load last set. On success it opens the confirmation
 * page with the formatted address, the masked number and the transaction ID.
 */
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Address;
using Evlefen.BusinessObjects.Model.Checkout.PlaceOrder;
using Evlefen.BusinessObjects.Model.Payment;
using Evlefen.DependencyInjection;
using Evlefen.Views.Checkout;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Checkout
{
    /// <summary>
    /// View model for the order review: it shows the cart with its charges, the shipping address
    /// and the card, and places the order with the card and the cart totals.
    /// </summary>
    public class PlaceOrderViewModel : BaseViewModel
    {
        readonly PlaceOrderPage placeOrderPageRef;
        /// <summary>
        /// The unmasked card. Only the masked number is shown, but the order request reads every
        /// card field from here.
        /// </summary>
        readonly SubmitCardDetailsRequestModel cardDetails;

        private string _FormattedAddress;
        public string FormattedAddress { get => _FormattedAddress; set => SetProperty(ref _FormattedAddress, value); }

        private string _CardNumber;
        public string CardNumber { get => _CardNumber; set => SetProperty(ref _CardNumber, value); }

        private ObservableCollection<CartProtocols> _Products;
        public ObservableCollection<CartProtocols> Products { get => _Products; set => SetProperty(ref _Products, value); }

        private string _SubTotal;
        public string Subtotal { get => _SubTotal; set => SetProperty(ref _SubTotal, value); }

        private string _ShippingAmt;
        public string ShippingAmt { get => _ShippingAmt; set => SetProperty(ref _ShippingAmt, value); }

        private string _DiscountAmt;
        public string DiscountAmt { get => _DiscountAmt; set => SetProperty(ref _DiscountAmt, value); }

        private string _Tax;
        public string Tax { get => _Tax; set => SetProperty(ref _Tax, value); }

        private string _DutiesAmount;
        public string DutiesAmount { get => _DutiesAmount; set => SetProperty(ref _DutiesAmount, value); }

        private string _Total;
        public string Total { get => _Total; set => SetProperty(ref _Total, value); }

        public ICommand PlaceOrderTapped => new Command(async () => await ExecutePlaceOrder());

        public PlaceOrderViewModel(CustomerAddressModel shippingDetails, SubmitCardDetailsRequestModel cardDetailsModel, PlaceOrderPage placeOrderPage)
        {
            placeOrderPageRef = placeOrderPage;
            // With a 16-digit number ending in 3456, the shown value is twelve X characters
            // followed by 3456. ValidateCard on the previous step requires at least 12 digits, so
            // for cards from there the masked length is never negative.
            cardDetails = cardDetailsModel;
            // Back is left to the page's own ExecuteBack.
            ClickBack = new Command(async () => await placeOrderPageRef.ExecuteBack());

            // One line per part, Address2 only when given: "Ann Lee\n1 Main St\nAustin, 44 78701\nUnited States".
            FormattedAddress = $"{shippingDetails.FirstName} {shippingDetails.LastName}\n{shippingDetails.Address1}\n"
                + (string.IsNullOrEmpty(shippingDetails.Address2) ? string.Empty : $"{shippingDetails.Address2}\n")
                + $"{shippingDetails.City}, {shippingDetails.State} {shippingDetails.ZipCode}\n{shippingDetails.CountryName}";
            // All but the last four digits are masked.
            CardNumber = new string('X', cardDetailsModel.CardNumber.Length - 4) + cardDetailsModel.CardNumber.Substring(cardDetailsModel.CardNumber.Length - 4);

            // Not awaited, so the page shows while the cart loads; the method catches its own
            // exceptions.
            _ = GetCartDetails();
        }

        /// <summary>
        /// Loads the cart behind a progress indicator and copies the products and charge strings as
        /// the server sends them. On a failed reply or without a connection it alerts; an exception
        /// is only reported.
        /// </summary>
        async Task GetCartDetails()
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    var response = await IocHelper.Resolve<IServiceModule>().GetCartDetails();
                    if (response.StatusCode == HttpStatusCode.OK && response.Success)
                    {
                        var cart = response.CartDetailsResponseData;
                        // A missing product list becomes an empty collection, so the view still
                        // receives a list.
                        Products = new ObservableCollection<CartProtocols>(cart.Protocols ?? new List<CartProtocols>());
                        Subtotal = cart.Subtotal;
                        ShippingAmt = cart.ShippingAmount;
                        DiscountAmt = cart.DiscountAmount;
                        Tax = cart.TaxAmount;
                        DutiesAmount = cart.Duties;
                        Total = cart.TotalAmount;
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                        await placeOrderPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                    }
                }
                else
                {
                    await placeOrderPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    { "Filename", "PlaceOrderViewModel.cs" },
                    { "Where", "GetCartDetails()" }
                });
            }
            // Placed after the try block so the indicator is hidden on every path, including
            // success and a caught exception.
            DependencyService.Get<IProgressService>().HideProgress();
        }

        /// <summary>
        /// Places the order with the card and the cart totals; the app's promo code goes with it
        /// as the coupon, as on the web checkout. Success opens the confirmation.
        /// </summary>
        async Task ExecutePlaceOrder()
        {
            try
            {
                // Without a connection nothing is sent and the user stays on the review.
                if (!DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    await placeOrderPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                    return;
                }
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                // CreateProfile is always true here. Cid comes from the stored "CustomerID"
                // setting and the coupon from "AppPromocode", each empty when not stored; the
                // amounts are the cart strings as loaded, sent without parsing.
                var request = new PlaceOrderRequestModel
                {
                    CreateProfile = true,
                    Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                    CardNumber = cardDetails.CardNumber,
                    Name = cardDetails.CardName,
                    ExpirationDate = cardDetails.ExpirationDate,
                    CardCode = cardDetails.CardCode,
                    CouponCode = DependencyService.Get<ISettingsService>().GetValueOrDefault("AppPromocode", string.Empty),
                    ShippingAmount = ShippingAmt,
                    SubTotal = Subtotal,
                    Discount = DiscountAmt,
                    Tax = Tax,
                    Total = Total
                };
                var response = await IocHelper.Resolve<IServiceModule>().CreateNewOrder(request);
                DependencyService.Get<IProgressService>().HideProgress();
                if (response.StatusCode == HttpStatusCode.OK && response.Success)
                {
                    // The confirmation gets the formatted address and the masked number, not the
                    // card, along with the server's transaction ID.
                    await placeOrderPageRef.Navigation.PushAsync(new OrderConfirmationPage(FormattedAddress, CardNumber, response.placeOrderResponseData.TransactionId));
                }
                else
                {
                    // Shows the reply's own message when it has result data, otherwise its Status
                    // text.
                    await placeOrderPageRef.DisplayAlert("", response.placeOrderResponseData?.Message ?? response.Status, strings.OK);
                }
            }
            catch (Exception ex)
            {
                // Hidden here as well, since an exception can skip the call that follows
                // CreateNewOrder.
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    { "Filename", "PlaceOrderViewModel.cs" },
                    { "Where", "ExecutePlaceOrder()" }
                });
            }
        }
    }
}
