/*
 * Shows the summary of a placed order and then asks the customer for a rating. The constructor
 * takes the first name from stored signup data and the address and card text from its arguments,
 * then starts GetOrderConfirmationDetails without awaiting it. That method fetches the order by
 * transaction id and fills the product list and amount strings the page binds to. It then logs the
 * purchase and a goal to analytics and asks whether the customer loves the app. Errors are
 * reported to App Center Crashes, and the continue command opens the terms and conditions page.
 */
using Evlefen.AnalyticsService;
using Evlefen.BusinessObjects.Model.Assessment;
using Evlefen.BusinessObjects.Model.Checkout.PlaceOrder;
using Evlefen.DependencyInjection;
using Evlefen.Views.Checkout;
using Evlefen.Views.TermsAndConditions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using Plugin.StoreReview;
using Microsoft.AppCenter.Crashes;
using Evlefen.DependencyServices;
using Evlefen.Views.StoreReview;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Evlefen.ViewModels.Checkout
{
    public class OrderConfirmationViewModel : BaseViewModel
    {
        OrderConfirmationPage orderConfirmationPageRef;

        private string _CustomerFirstName;
        public string CustomerFirstName {
            get => _CustomerFirstName;
            set => SetProperty(ref _CustomerFirstName, value);
        }

        private string _FormattedAddress;
        public string FormattedAddress {
            get => _FormattedAddress;
            set => SetProperty(ref _FormattedAddress, value);
        }

        private string _CardNumber;
        public string CardNumber {
            get => _CardNumber;
            set => SetProperty(ref _CardNumber, value);
        }

        /// <summary>
        /// The whole collection is replaced when the details arrive, so SetProperty raises one
        /// change for the list instead of one per item.
        /// </summary>
        private ObservableCollection<CartProtocols> _Products;
        public ObservableCollection<CartProtocols> Products {
            get => _Products;
            set => SetProperty(ref _Products, value);
        }

        /// <summary>
        /// Amounts are kept as the strings the service returns; nothing here parses or formats
        /// them.
        /// </summary>
        private string _SubTotal;
        public string Subtotal {
            get => _SubTotal;
            set => SetProperty(ref _SubTotal, value);
        }

        private string _ShippingAmt;
        public string ShippingAmt {
            get => _ShippingAmt;
            set => SetProperty(ref _ShippingAmt, value);
        }

        private string _DiscountMsg;
        public string DiscountMsg {
            get => _DiscountMsg;
            set => SetProperty(ref _DiscountMsg, value);
        }

        private string _DiscountAmt;
        public string DiscountAmt {
            get => _DiscountAmt;
            set => SetProperty(ref _DiscountAmt, value);
        }

        private string _Tax;
        public string Tax {
            get => _Tax;
            set => SetProperty(ref _Tax, value);
        }

        //Added for Duties amount and International Tax

        private string _DutiesAmount;
        public string DutiesAmount {
            get => _DutiesAmount;
            set => SetProperty(ref _DutiesAmount, value);
        }

        private string _InternationalTax;
        public string InternationalTax {
            get => _InternationalTax;
            set => SetProperty(ref _InternationalTax, value);
        }

        private string _Total;
        public string Total {
            get => _Total;
            set => SetProperty(ref _Total, value);
        }

        public ICommand ContinueTapped => new Command(async () => await ExecuteContinue());

        /// <summary>
        /// transactionId is used only to fetch the order details and to tag the purchase event in
        /// analytics.
        /// </summary>
        public OrderConfirmationViewModel(OrderConfirmationPage orderConfirmationPage, string formattedAddress, string cardNumber, string transactionId)
        {
            orderConfirmationPageRef = orderConfirmationPage;

            // An empty "SignupData" deserializes to null, which leaves the first name empty.
            var signupData = DependencyService.Get<ISettingsService>().GetValueOrDefault("SignupData", string.Empty);
            SignupRequestModel userSignupData = JsonConvert.DeserializeObject<SignupRequestModel>(signupData);

            CustomerFirstName = userSignupData?.FirstName;
            FormattedAddress = formattedAddress;
            CardNumber = cardNumber;

            // Not awaited: the constructor returns at once and the bound properties change later,
            // when the response arrives. Exceptions are caught inside the method, not here.
            GetOrderConfirmationDetails(transactionId);
        }

        /// <summary>
        /// Progress is hidden at the end of the try, once the review prompt has been answered, or
        /// in the catch if anything throws. Because of this, an exception from the request or from
        /// reading the response still clears the indicator.
        /// </summary>
        async Task GetOrderConfirmationDetails(string transactionId)
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    var response = await IocHelper.Resolve<BusinessObjects.IServiceModule>().GetOrderConfirmationDetails(transactionId);
                    if (response.Success)
                    {
                        Products = new ObservableCollection<CartProtocols>(response.OrderConfirmationResponse.OrderDetails);
                        Subtotal = response.OrderConfirmationResponse.SubTotal;
                        ShippingAmt = response.OrderConfirmationResponse.Shipping;

                        DutiesAmount = response.OrderConfirmationResponse.DutiesAmount;
                        InternationalTax = response.OrderConfirmationResponse.InternationalTaxes;

                        DiscountAmt = response.OrderConfirmationResponse.DiscountAmount;
                        Tax = response.OrderConfirmationResponse.TaxAmount;
                        Total = response.OrderConfirmationResponse.GrandTotal;

                        // Six labelled values go to the purchase log. The country is read from the
                        // shipping address, so if that address is missing the read throws and the
                        // catch reports it.
                        List<Tuple<string, string>> keyValuePairs = new List<Tuple<string, string>>
                        {
                            new Tuple<string, string>("TransactionId", transactionId),
                            new Tuple<string, string>("Grand Total", response.OrderConfirmationResponse.GrandTotal),
                            new Tuple<string, string>("Country", response.OrderConfirmationResponse.ShippingAddress.CountryCode),
                            new Tuple<string, string>("Sub Total", response.OrderConfirmationResponse.SubTotal),
                            new Tuple<string, string>("Tax", response.OrderConfirmationResponse.TaxAmount),
                            new Tuple<string, string>("Shipping", response.OrderConfirmationResponse.Shipping),
                        };
                        IocHelper.Resolve<IAnalytics>().LogPurchase(keyValuePairs);
                        IocHelper.Resolve<IAnalytics>().TrackGoal("Place an Order", "ORDERCONFIRMATION");
                        // The result is the text of the chosen button: "No" opens the in-app
                        // ReviewPage modally, "Yes" asks the store review plugin for a prompt, and
                        // "Dismiss" or any other value does nothing.
                        var result = await DependencyService.Get<IAlertWithMultipleButtons>().Display("Do you love Evlefen?", "We hope you are enjoying Evlefen! Please take a moment and let us know. Thank you!", "Yes", "No", "Dismiss");
                        if (result.Equals("No"))
                        {
                            await orderConfirmationPageRef.Navigation.PushModalAsync(new ReviewPage());
                        }
                        else if (result.Equals("Yes"))
                        {
                            await CrossStoreReview.Current.RequestReview(false);
                        }
                    }
                    else
                    {
                        // An unsuccessful response leaves the bound amounts unset and shows a
                        // general sync-problem message.
                        await orderConfirmationPageRef.DisplayAlert("", strings.ProblemInSync, "OK");
                    }
                }
                else
                {
                    await orderConfirmationPageRef.DisplayAlert("", strings.LostInternet, "OK");
                }
                DependencyService.Get<IProgressService>().HideProgress();
            }
            catch (Exception exception)
            {
                // Tags the report with the file and method it came from, so it can be told apart
                // from other crash reports.
                Dictionary<string, string> crashParameters = new Dictionary<string, string>
                {
                    { "Filename", $"OrderConfirmationViewModel.cs" },
                    { "Where", $"GetOrderConfirmationDetails()" },
                };
                Crashes.TrackError(exception, crashParameters);
                DependencyService.Get<IProgressService>().HideProgress();
            }
        }

        async Task ExecuteContinue()
        {
            // Continuing always pushes the terms and conditions page onto this page's own
            // navigation stack.
            await orderConfirmationPageRef.Navigation.PushAsync(new TermsConditionsPage());
        }
    }
}
