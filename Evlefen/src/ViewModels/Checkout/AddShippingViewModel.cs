/*
 * Drives a two-step checkout form on one page: the shipping fields show first, and a successful
 * save swaps in the billing and card fields. GetCountriesData fills the country list, and the
 * CountrySelected command loads states into whichever form is visible, so ShowShippingLayout
 * decides both which country is read and which state list is filled. Each submit validates, builds
 * a CustomerAddressModel with CreateAddress and posts it through SaveAddress. The shipping submit
 * keeps its saved address in shippingAddress, and the billing submit later passes that address and
 * the card to PlaceOrderPage. Because the billing form only appears after the shipping save
 * succeeds, shippingAddress is set before it is used.
 */
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.Address;
using Evlefen.BusinessObjects.Model.Country;
using Evlefen.BusinessObjects.Model.Payment;
using Evlefen.BusinessObjects.Model.States;
using Evlefen.DependencyInjection;
using Evlefen.Views.Checkout;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Checkout
{
    /// <summary>
    /// View model for a new customer's checkout addresses: the shipping form first, then the
    /// billing form with the card. Each address is saved to the account as it is submitted, and the
    /// card and shipping address are handed on to the place-order page.
    /// </summary>
    public class AddShippingViewModel : BaseViewModel
    {
        /// <summary>
        /// The owning page, used for alerts, navigation, the zip keyboard, hiding the state picker
        /// and scrolling.
        /// </summary>
        readonly AddShippingPage addShippingPageRef;
        /// <summary>
        /// The saved shipping address, kept for the place-order page.
        /// </summary>
        CustomerAddressModel shippingAddress;

        /// <summary>
        /// The two layout flags start opposite and the submit and back handlers always set them as
        /// a pair, so exactly one form is visible at a time.
        /// </summary>
        bool _ShowShippingLayout = true;
        public bool ShowShippingLayout { get => _ShowShippingLayout; set => SetProperty(ref _ShowShippingLayout, value); }
        bool _ShowBillingLayout;
        public bool ShowBillingLayout { get => _ShowBillingLayout; set => SetProperty(ref _ShowBillingLayout, value); }

        #region Shipping address
        string _FirstName;
        /// <summary>
        /// Shipping fields are checked by ValidateBillingFields and then copied into the request by
        /// CreateAddress.
        /// </summary>
        public string FirstName { get => _FirstName; set => SetProperty(ref _FirstName, value); }
        string _LastName;
        public string LastName { get => _LastName; set => SetProperty(ref _LastName, value); }
        string _Address1;
        public string Address1 { get => _Address1; set => SetProperty(ref _Address1, value); }
        /// <summary>
        /// Starts as an empty string rather than null, so an untouched optional line reaches
        /// CreateAddress as empty.
        /// </summary>
        string _Address2 = string.Empty;
        public string Address2 { get => _Address2; set => SetProperty(ref _Address2, value); }
        string _City;
        public string City { get => _City; set => SetProperty(ref _City, value); }
        string _ZipCode;
        public string ZipCode { get => _ZipCode; set => SetProperty(ref _ZipCode, value); }
        Country _SelectedCountryName;
        /// <summary>
        /// The chosen Country object; its CountryCode drives the state lookup and the zip keyboard,
        /// and CreateAddress copies both its code and its name.
        /// </summary>
        public Country SelectedCountryName { get => _SelectedCountryName; set => SetProperty(ref _SelectedCountryName, value); }
        State _SelectedState;
        /// <summary>
        /// Only StateId of the chosen state goes into the saved address.
        /// </summary>
        public State SelectedState { get => _SelectedState; set => SetProperty(ref _SelectedState, value); }
        ObservableCollection<State> _StatesItemSource;
        /// <summary>
        /// Replaced as a whole by ExecuteCountrySelected whenever a country is chosen while the
        /// shipping form is visible.
        /// </summary>
        public ObservableCollection<State> StatesItemSource { get => _StatesItemSource; set => SetProperty(ref _StatesItemSource, value); }
        #endregion

        #region Billing address and card
        /// <summary>
        /// The B_ fields mirror the shipping ones for the billing form; they are filled and
        /// validated on their own, and nothing copies shipping values into them.
        /// </summary>
        string _B_FirstName;
        public string B_FirstName { get => _B_FirstName; set => SetProperty(ref _B_FirstName, value); }
        string _B_LastName;
        public string B_LastName { get => _B_LastName; set => SetProperty(ref _B_LastName, value); }
        string _B_Address1;
        public string B_Address1 { get => _B_Address1; set => SetProperty(ref _B_Address1, value); }
        string _B_Address2 = string.Empty;
        public string B_Address2 { get => _B_Address2; set => SetProperty(ref _B_Address2, value); }
        string _B_City;
        public string B_City { get => _B_City; set => SetProperty(ref _B_City, value); }
        string _B_Zipcode;
        public string B_Zipcode { get => _B_Zipcode; set => SetProperty(ref _B_Zipcode, value); }
        Country _B_SelectedCountryName;
        public Country B_SelectedCountryName { get => _B_SelectedCountryName; set => SetProperty(ref _B_SelectedCountryName, value); }
        State _B_SelectedState;
        public State B_SelectedState { get => _B_SelectedState; set => SetProperty(ref _B_SelectedState, value); }
        ObservableCollection<State> _B_StatesItemSource;
        /// <summary>
        /// Replaced as a whole when a country is chosen while the billing form is visible.
        /// </summary>
        public ObservableCollection<State> B_StatesItemSource { get => _B_StatesItemSource; set => SetProperty(ref _B_StatesItemSource, value); }

        /// <summary>
        /// Card fields are checked by ValidateCard and go unmasked into the request handed to
        /// PlaceOrderPage.
        /// </summary>
        string _CardNumber;
        public string CardNumber { get => _CardNumber; set => SetProperty(ref _CardNumber, value); }
        string _NameOnCard;
        public string NameOnCard { get => _NameOnCard; set => SetProperty(ref _NameOnCard, value); }
        string _SecurityCvv;
        public string SecurityCvv { get => _SecurityCvv; set => SetProperty(ref _SecurityCvv, value); }
        /// <summary>
        /// Plain properties without change notification; ValidateCard rejects either one left null.
        /// </summary>
        public Month SelectedExpirationMonth { get; set; }
        public string SelectedExpirationYear { get; set; }
        /// <summary>
        /// Months with a two-digit MonthNumber for the expiration date; years from this year on.
        /// </summary>
        public ObservableCollection<Month> MonthsItemSource { get; } = new ObservableCollection<Month>(
            Enumerable.Range(1, 12).Select(m => new Month { MonthNumber = m.ToString("00"), MonthName = CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(m) }));
        /// <summary>
        /// This year and the next 20, as strings, so a picked year joins the month number directly,
        /// e.g. the year text, "-" and "03" give a year-month expiry.
        /// </summary>
        public ObservableCollection<string> YearsItemSource { get; } = new ObservableCollection<string>(
            Enumerable.Range(DateTime.Now.Year, 21).Select(y => y.ToString()));
        #endregion

        /// <summary>
        /// Set by GetCountriesData from the server's list; stays null until a load succeeds.
        /// </summary>
        ObservableCollection<Country> _CountriesItemSource;
        public ObservableCollection<Country> CountriesItemSource { get => _CountriesItemSource; set => SetProperty(ref _CountriesItemSource, value); }

        /// <summary>
        /// Each command property builds a new Command on every read and wraps one handler below so
        /// the view can bind it.
        /// </summary>
        public ICommand ClickAddShippingBillingBack => new Command(ExecuteClickAddShippingBillingBack);
        public ICommand CountrySelected => new Command(async () => await ExecuteCountrySelected());
        public ICommand SubmitShippingAddress => new Command(async () => await ExecuteSubmitShippingAddress());
        public ICommand SubmitBillingAddress => new Command(async () => await ExecuteSubmitBillingAddress());

        public AddShippingViewModel(AddShippingPage addShippingPage)
        {
            addShippingPageRef = addShippingPage;
            // Reset for each new page; ExecuteSubmitBillingAddress sets it to true just before
            // moving on to the place-order page.
            Config.ShouldRefresh = false;
        }

        /// <summary>
        /// Loads all countries into CountriesItemSource behind a progress indicator. Without a
        /// connection it only alerts, and a non-OK reply shows the reply's Status text. An
        /// exception hides the indicator and is reported to App Center rather than shown, and the
        /// list keeps its previous value.
        /// </summary>
        internal async Task GetCountriesData()
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    var response = await IocHelper.Resolve<IServiceModule>().GetAllCountries();
                    // Hidden before the status check, so neither the success path nor the alert
                    // path leaves it showing.
                    DependencyService.Get<IProgressService>().HideProgress();
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // Replacing the whole collection raises one change for the bound picker.
                        CountriesItemSource = new ObservableCollection<Country>(response.Data.Countries);
                    }
                    else
                    {
                        await addShippingPageRef.DisplayAlert("", response.Status, strings.OK);
                    }
                }
                else
                {
                    await addShippingPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","AddShippingViewModel.cs"},
                    {"Where","GetCountriesData()"}
                });
            }
        }

        /// <summary>
        /// Loads the states of the country chosen on the visible form and sets a numeric zip code
        /// keyboard for US addresses.
        /// </summary>
        async Task ExecuteCountrySelected()
        {
            try
            {
                // The visible layout picks the form, so choosing a country on one form never
                // touches the other form's states.
                var country = ShowShippingLayout ? SelectedCountryName : B_SelectedCountryName;
                // A cleared picker gives null; nothing loads and no alert shows.
                if (country == null)
                    return;
                // Only the code "US" switches that form's zip entry to a numeric keyboard; any
                // other code passes false, and the form is named "Shipping" or "Billing".
                addShippingPageRef.SetNumericKeyboardZipCode(country.CountryCode == "US", ShowShippingLayout ? "Shipping" : "Billing");
                var response = await IocHelper.Resolve<IServiceModule>().GetStatesByCountryCode(country.CountryCode);
                // Data is checked as well because its States are read; a failed reply or one
                // without data hides the state picker and alerts.
                if (response.StatusCode == HttpStatusCode.OK && response.Data != null)
                {
                    var states = new ObservableCollection<State>(response.Data.States);
                    if (ShowShippingLayout)
                        StatesItemSource = states;
                    else
                        B_StatesItemSource = states;
                }
                else
                {
                    addShippingPageRef.HideStatePicker();
                    await addShippingPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","AddShippingViewModel.cs"},
                    {"Where","ExecuteCountrySelected()"}
                });
            }
        }

        /// <summary>
        /// Saves the shipping address and moves on to the billing form.
        /// </summary>
        async Task ExecuteSubmitShippingAddress()
        {
            // Anything returned other than "Pass" is shown as the message and stops the submit
            // before anything is saved.
            var validate = Payment.PaymentsViewModel.ValidateBillingFields(FirstName, LastName, Address1, City, ZipCode, SelectedCountryName, SelectedState);
            if (!validate.Equals("Pass"))
            {
                await addShippingPageRef.DisplayAlert("", validate, strings.OK);
                return;
            }
            var address = CreateAddress(FirstName, LastName, Address1, Address2, City, ZipCode, SelectedCountryName, SelectedState);
            // Only after the save succeeds is the address kept and the billing form shown; on
            // failure SaveAddress has already alerted or reported, and the shipping form stays.
            if (await SaveAddress(address, "shipping"))
            {
                shippingAddress = address;
                ShowShippingLayout = false;
                ShowBillingLayout = true;
                await addShippingPageRef.SetScroll();
            }
        }

        /// <summary>
        /// Saves the billing address, then opens the place-order page with the shipping address and
        /// the card.
        /// </summary>
        async Task ExecuteSubmitBillingAddress()
        {
            // The card is checked before the billing address, so the user sees one message at a
            // time, card problems first.
            var validate = ValidateCard();
            if (validate.Equals("Pass"))
            {
                validate = Payment.PaymentsViewModel.ValidateBillingFields(B_FirstName, B_LastName, B_Address1, B_City, B_Zipcode, B_SelectedCountryName, B_SelectedState);
            }
            if (!validate.Equals("Pass"))
            {
                await addShippingPageRef.DisplayAlert("", validate, strings.OK);
                return;
            }
            var address = CreateAddress(B_FirstName, B_LastName, B_Address1, B_Address2, B_City, B_Zipcode, B_SelectedCountryName, B_SelectedState);
            // The billing address is saved before the card request is built; a failed save leaves
            // the user on the billing form.
            if (await SaveAddress(address, "billing"))
            {
                // Cid is the customer ID already placed on the billing address; ExpirationDate
                // joins the year text and the two-digit month, e.g. "-07" follows the year for
                // July.
                var card = new SubmitCardDetailsRequestModel
                {
                    Cid = address.C_id,
                    CardName = NameOnCard,
                    CardNumber = CardNumber,
                    ExpirationDate = SelectedExpirationYear + "-" + SelectedExpirationMonth.MonthNumber,
                    CardCode = SecurityCvv
                };
                // Coming back from the place-order page shows the billing form again instead of
                // reloading the countries.
                Config.ShouldRefresh = true;
                // The shipping address saved in the first step goes on with the card; the billing
                // address itself is not passed on.
                await addShippingPageRef.Navigation.PushAsync(new PlaceOrderPage(shippingAddress, card));
            }
        }

        /// <summary>
        /// Posts one address tagged "shipping" or "billing" and returns true only for an OK status
        /// with Success set. Every other outcome returns false: no connection or a rejected reply
        /// alerts the user, while an exception hides the progress and is only reported.
        /// </summary>
        async Task<bool> SaveAddress(CustomerAddressModel address, string billingOrShipping)
        {
            try
            {
                if (!DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    await addShippingPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                    return false;
                }
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var response = await IocHelper.Resolve<IServiceModule>().CreateUserShippingBillingAddress(address, billingOrShipping);
                DependencyService.Get<IProgressService>().HideProgress();
                if (response.StatusCode == HttpStatusCode.OK && response.Success)
                {
                    return true;
                }
                // Prefers the reply's own message and falls back to its Status text when
                // CreateAccountData is null.
                await addShippingPageRef.DisplayAlert("", response.CreateAccountData?.Message ?? response.Status, strings.OK);
            }
            catch (Exception ex)
            {
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","AddShippingViewModel.cs"},
                    {"Where","SaveAddress()"}
                });
            }
            return false;
        }

        /// <summary>
        /// Builds the request from one form's values. It reads state.StateId and
        /// country.CountryCode, and both callers run it only after validation returned "Pass". C_id
        /// comes from the stored "CustomerID" setting and is empty when none is stored.
        /// </summary>
        static CustomerAddressModel CreateAddress(string firstName, string lastName, string address1, string address2, string city, string zipCode, Country country, State state)
        {
            return new CustomerAddressModel
            {
                FirstName = firstName,
                LastName = lastName,
                Address1 = address1,
                Address2 = address2,
                City = city,
                State = state.StateId,
                CountryCode = country.CountryCode,
                CountryName = country.CountryName,
                ZipCode = zipCode,
                C_id = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty)
            };
        }

        /// <summary>
        /// Returns the first failing check's message or "Pass". Presence checks run before format
        /// checks, so an empty CVV asks for the code rather than calling it non-numeric. The card
        /// number must be all digits and at least 12 long: "4111 1111 1111" fails for its spaces
        /// and "12345678901" for having 11 digits. The CVV must be digits, but its length is not
        /// checked.
        /// </summary>
        string ValidateCard()
        {
            // Anchored at both ends, so a single non-digit anywhere fails the match.
            Regex digitsOnly = new Regex(@"^[0-9]+$");
            if (string.IsNullOrWhiteSpace(CardNumber))
                return "Please enter your card number";
            if (string.IsNullOrWhiteSpace(NameOnCard))
                return "Please enter the name on the card";
            if (SelectedExpirationMonth == null)
                return "Please select your card expiry month";
            if (SelectedExpirationYear == null)
                return "Please select your card expiry year";
            if (string.IsNullOrWhiteSpace(SecurityCvv))
                return "Please enter your card's security code (CVV)";
            if (!digitsOnly.IsMatch(CardNumber) || CardNumber.Length < 12)
                return "Please enter a valid card number";
            if (!digitsOnly.IsMatch(SecurityCvv))
                return "Please check your CVV. It should only contain numbers";
            return "Pass";
        }

        /// <summary>
        /// Back on the billing form returns to the shipping form; on the shipping form it leaves
        /// the page.
        /// </summary>
        public void ExecuteClickAddShippingBillingBack()
        {
            // Going back from billing only changes visibility, so every value typed on both forms
            // stays in place.
            if (ShowBillingLayout)
            {
                ShowBillingLayout = false;
                ShowShippingLayout = true;
            }
            else
            {
                addShippingPageRef.Navigation.PopAsync();
            }
        }
    }
}
