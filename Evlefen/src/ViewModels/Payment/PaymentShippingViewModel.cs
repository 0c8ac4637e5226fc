/*
 * Loads the customer's saved shipping address and card for a payment summary screen.
 * GetBillingShippingDeets checks connectivity, reads the stored customer ID and calls the service
 * module. It turns the response into a multi-line address string and a masked card number, and
 * exposes both as bindable properties. A failure status or lost connectivity becomes an alert on
 * the owning page, and any exception is logged to App Center Crashes with the progress indicator
 * hidden. The edit command pushes a BillingShippingPage built with the tapped option string.
 */
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.Address;
using Evlefen.DependencyInjection;
using Evlefen.Views.Payment;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Payment
{
    public class PaymentShippingViewModel : BaseViewModel
    {
        readonly PaymentShippingPage paymentShippingPageRef;

        #region Commands
        public ICommand EditBillShipTapped => new Command(async (x) => await ExecuteEditBillShipTapped(x));
        #endregion

        #region Declarations
        string _FormattedAddress;
        public string FormattedAddress
        {
            get { return _FormattedAddress; }
            set { SetProperty(ref _FormattedAddress, value); }
        }

        string _CreditCardNumber;
        public string CreditCardNumber
        {
            get { return _CreditCardNumber; }
            set { SetProperty(ref _CreditCardNumber, value); }
        }
        #endregion

        public PaymentShippingViewModel(PaymentShippingPage paymentShippingPage)
        {
            paymentShippingPageRef = paymentShippingPage;
            ClickBack = new Command(async () => await paymentShippingPage.ExecuteBack());
        }

        internal async Task GetBillingShippingDeets()
        {
            try {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    var CID = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    var result = await IocHelper.Resolve<IServiceModule>().GetBillingShippingInfo(CID);
                    // Shipping and Carddetails are read only when both the HTTP status and the
                    // Success flag hold; if either is null, the exception lands in the catch
                    // below.
                    if (result.StatusCode == HttpStatusCode.OK && result.Success)
                    {
                        FormattedAddress = FormatAddress(result.Data.Shipping);
                        CreditCardNumber = FormatCardNumber(result.Data.Carddetails.CardNumber);
                    }
                    else
                    {
                        await paymentShippingPageRef.DisplayAlert("", result.Status, strings.OK);
                    }

                    // Hidden only on the online path because the offline branch never shows
                    // progress; the catch handles the exception path.
                    DependencyService.Get<IProgressService>().HideProgress();
                }
                else
                {
                    await paymentShippingPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename", "PaymentShippingViewModel.cs"},
                    {"Where", "GetBillingShippingDeets()"}
                });
                DependencyService.Get<IProgressService>().HideProgress();
            }
        }

        /// <summary>
        /// Builds the lines name, street, optional second street, "City, State Zip", then country.
        /// For example, "First Last\n1 Main St\nAustin, TX 78701\nUnited States", with no Address2
        /// line when it is null or empty.
        /// </summary>
        string FormatAddress(CustomerAddressModel address)
        {
            var formatted = $"{address.FirstName} {address.LastName}\n{address.Address1}\n";

            if (!string.IsNullOrEmpty(address.Address2))
                formatted += $"{address.Address2}\n";

            formatted += $"{address.City}, {address.State} {address.ZipCode}\n{address.CountryName}";

            return formatted;
        }

        string FormatCardNumber(string actualNumber)
        {
            //Returns the last 4 digits and further masks it
            var last4 = actualNumber.Substring(actualNumber.Length - 4, 4);

            // Adds one X per hidden character, so the length is kept: the 16-character example
            // becomes twelve X characters followed by 1234.
            return new string('X', actualNumber.Length - last4.Length) + last4;
        }

        async Task ExecuteEditBillShipTapped(object choice)
        {
            try
            {
                // The cast needs a string parameter; anything else throws InvalidCastException
                // into the catch, while a null is passed on to BillingShippingPage unchanged.
                var option = (string)choice;

                await paymentShippingPageRef.Navigation.PushAsync(new BillingShippingPage(option));
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename", "PaymentShippingViewModel.cs"},
                    {"Where", "ExecuteEditBillShipTapped()"}
                });
            }
        }
    }
}
