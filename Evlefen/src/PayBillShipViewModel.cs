/*
 * Drives an address form. Construction starts GetShippingInfo, which loads the contact details and
 * the countries and, in shipping mode, the saved address. Setting SelectedCountryName hands the
 * saved country to the page, whose CountrySelected command runs ExecuteCountrySelected. That
 * method loads the country's states through LoadStates and preselects the saved state once. The
 * states list and statesCountryCode act as a one-country cache that the state picker reuses or
 * reloads. SubmitAddress validates the fields and posts them to the shipping or billing endpoint.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Address;
using Evlefen.BusinessObjects.Model.Country;
using Evlefen.BusinessObjects.Model.States;
using Evlefen.DependencyInjection;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace Evlefen
{
    /// <summary>
    /// View model for editing the shipping address ("ShippingAddress") or the billing address
    /// ("Card"). Both forms bind the same address fields; only the visible form and the call that
    /// saves it differ. It also holds the customer care contacts for the page's contact icons.
    /// </summary>
    public class PayBillShipViewModel : BaseViewModel
    {
        /// <summary>
        /// The page that shows every alert, action sheet, keyboard change and back navigation for
        /// this view model.
        /// </summary>
        readonly BillingShippingPage billingShippingPageRef;
        /// <summary>
        /// Only the exact value "ShippingAddress" selects the shipping form; any other value, null
        /// included, gives the billing form.
        /// </summary>
        readonly string selection;
        /// <summary>
        /// The states offered for the state label, and the country they belong to.
        /// </summary>
        List<State> states;
        /// <summary>
        /// Stays null until a load succeeds, so the first country chosen always triggers a load.
        /// </summary>
        string statesCountryCode;
        /// <summary>
        /// The saved address's state, chosen once its country's states have loaded.
        /// </summary>
        string savedStateId;

        string _PhoneNumber;
        public string PhoneNumber { get => _PhoneNumber; set => SetProperty(ref _PhoneNumber, value); }
        string _Email;
        public string Email { get => _Email; set => SetProperty(ref _Email, value); }
        string _ChatUrl;
        public string ChatUrl { get => _ChatUrl; set => SetProperty(ref _ChatUrl, value); }

        public bool ShowShippingLayout => selection == "ShippingAddress";
        public bool ShowBillingLayout => !ShowShippingLayout;

        string _FirstName;
        public string FirstName { get => _FirstName; set => SetProperty(ref _FirstName, value); }
        string _LastName;
        public string LastName { get => _LastName; set => SetProperty(ref _LastName, value); }
        string _Address1;
        public string Address1 { get => _Address1; set => SetProperty(ref _Address1, value); }
        /// <summary>
        /// Starts empty rather than null, so a billing form with no second line submits an empty
        /// string.
        /// </summary>
        string _Address2 = string.Empty;
        public string Address2 { get => _Address2; set => SetProperty(ref _Address2, value); }
        string _City;
        public string City { get => _City; set => SetProperty(ref _City, value); }
        string _ZipCode;
        public string ZipCode { get => _ZipCode; set => SetProperty(ref _ZipCode, value); }

        ObservableCollection<Country> _CountriesItemSource;
        public ObservableCollection<Country> CountriesItemSource { get => _CountriesItemSource; set => SetProperty(ref _CountriesItemSource, value); }
        Country _SelectedCountryName;
        public Country SelectedCountryName { get => _SelectedCountryName; set => SetProperty(ref _SelectedCountryName, value); }
        State _SelectedState;
        public State SelectedState { get => _SelectedState; set => SetProperty(ref _SelectedState, value); }

        /// <summary>
        /// Each read of these properties builds a new Command. Each command's method catches its
        /// own exceptions, so no exception is left unobserved in the async lambdas.
        /// </summary>
        public ICommand CountrySelected => new Command(async () => await ExecuteCountrySelected());
        public ICommand StatePickerTapped => new Command(async () => await ExecuteStatePickerTapped());
        public ICommand SubmitAddress => new Command(async () => await ExecuteSubmitAddress());

        public PayBillShipViewModel(INavigation navigation, BillingShippingPage billingShippingPage, string selection)
        {
            navigationRef = navigation;
            billingShippingPageRef = billingShippingPage;
            this.selection = selection;
            // Back navigation is left to the page rather than done through navigationRef.
            ClickBack = new Command(async () => await billingShippingPageRef.ExecuteBack());

            // Not awaited, so the page shows while the contacts, countries and address load; the
            // method catches its own exceptions.
            _ = GetShippingInfo();
        }

        /// <summary>
        /// Loads the contact details and the country list, and for the shipping form the saved
        /// shipping address with its country and state.
        /// </summary>
        async Task GetShippingInfo()
        {
            try
            {
                // With no connection the method alerts and returns before the progress indicator
                // is shown, so there is nothing to hide.
                if (!DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    await billingShippingPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                    return;
                }
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var serviceModule = IocHelper.Resolve<IServiceModule>();

                // A failed contact call is ignored; the contact fields keep their current values
                // and loading goes on.
                var contact = await serviceModule.GetContactInfo();
                if (contact.StatusCode == HttpStatusCode.OK && contact.Success)
                {
                    PhoneNumber = contact.Data.Phone;
                    Email = contact.Data.Email;
                    ChatUrl = contact.Data.ZendeskUrl;
                }

                var countries = await serviceModule.GetAllCountries();
                // Only the status code is checked here, unlike the other calls, which also require
                // Success.
                if (countries.StatusCode == HttpStatusCode.OK)
                {
                    CountriesItemSource = new ObservableCollection<Country>(countries.Data.Countries);
                }

                if (ShowShippingLayout)
                {
                    // With no saved customer ID, an empty string is sent as the ID.
                    var cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    var result = await serviceModule.GetBillingShippingInfo(cid);
                    if (result.StatusCode == HttpStatusCode.OK && result.Success)
                    {
                        var shipping = result.Data.Shipping;
                        FirstName = shipping.FirstName;
                        LastName = shipping.LastName;
                        Address1 = shipping.Address1;
                        Address2 = shipping.Address2;
                        City = shipping.City;
                        ZipCode = shipping.ZipCode;
                        // Kept until LoadStates can match it, because the state list for the saved
                        // country is not loaded yet.
                        savedStateId = shipping.State;
                        // The country picker's CountrySelected then loads its states.
                        SelectedCountryName = CountriesItemSource?.FirstOrDefault(x => x.CountryCode == shipping.CountryCode);
                    }
                    else
                    {
                        // Hidden before the alert so the message is not covered; the hide at the
                        // end of the method runs again afterwards.
                        DependencyService.Get<IProgressService>().HideProgress();
                        await billingShippingPageRef.DisplayAlert("", result.Status, strings.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; execution then falls through to the final HideProgress,
                // so the indicator also closes after an exception.
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PayBillShipViewModel.cs"},
                    {"Where","GetShippingInfo()"}
                });
            }
            // Reached after success, after a failed address call and after a caught exception, but
            // not after the no-connection return.
            DependencyService.Get<IProgressService>().HideProgress();
        }

        /// <summary>
        /// Fills the states of the chosen country; on failure the state picker is closed and the
        /// sync alert shown.
        /// </summary>
        async Task<bool> LoadStates()
        {
            // SelectedCountryName must not be null here; both callers check it first.
            var response = await IocHelper.Resolve<IServiceModule>().GetStatesByCountryCode(SelectedCountryName.CountryCode);
            if (response.StatusCode == HttpStatusCode.OK && response.Data != null)
            {
                states = response.Data.States;
                // The saved state is matched only once and then cleared. For example, a saved
                // state from the US is preselected when the US loads, but after switching to
                // another country and back no state is preselected.
                SelectedState = states.FirstOrDefault(x => x.StateId == savedStateId);
                savedStateId = null;
                // Set last, after the states are stored, so the cache key always describes the
                // list that is held.
                statesCountryCode = SelectedCountryName.CountryCode;
                return true;
            }
            billingShippingPageRef.HideStatePicker();
            await billingShippingPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
            return false;
        }

        /// <summary>
        /// A country other than the one whose states are loaded drops the chosen state, reloads the
        /// states and sets a numeric zip code keyboard for US addresses.
        /// </summary>
        async Task ExecuteCountrySelected()
        {
            try
            {
                // Choosing the country whose states are already loaded does nothing, so the chosen
                // state survives reselecting the same country.
                if (SelectedCountryName == null || SelectedCountryName.CountryCode == statesCountryCode)
                    return;
                // Cleared before the new country's states arrive so a state from the old country
                // cannot stay selected.
                SelectedState = null;
                billingShippingPageRef.SetNumericKeyboardZipCode(SelectedCountryName.CountryCode == "US", ShowShippingLayout ? "Shipping" : "Billing");
                // The result is ignored because LoadStates already closes the picker and alerts
                // when the load fails.
                await LoadStates();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PayBillShipViewModel.cs"},
                    {"Where","ExecuteCountrySelected()"}
                });
            }
        }

        /// <summary>
        /// Offers the states of the chosen country in an action sheet; cancelling keeps the
        /// current state.
        /// </summary>
        async Task ExecuteStatePickerTapped()
        {
            try
            {
                if (SelectedCountryName == null)
                {
                    billingShippingPageRef.HideStatePicker();
                    await billingShippingPageRef.DisplayAlert("", "Please select your country first", strings.OK);
                    return;
                }
                // Reloads only when the cached states belong to another country; a failed load has
                // already alerted, so the method just returns.
                if (statesCountryCode != SelectedCountryName.CountryCode && !await LoadStates())
                    return;
                // Cancelling returns the cancel title or null; neither matches a state name, so
                // the next line keeps the current state.
                var stateName = await billingShippingPageRef.DisplayActionSheet("Select your state", "Cancel", null, states.Select(x => x.StateName).ToArray());
                SelectedState = states.FirstOrDefault(x => x.StateName == stateName) ?? SelectedState;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PayBillShipViewModel.cs"},
                    {"Where","ExecuteStatePickerTapped()"}
                });
            }
        }

        /// <summary>
        /// Saves the form as the shipping or the billing address and returns to the previous page
        /// once the server accepts it.
        /// </summary>
        async Task ExecuteSubmitAddress()
        {
            try
            {
                if (!DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    await billingShippingPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                    return;
                }
                // Validation returns the literal "Pass" when the fields are valid and otherwise
                // the message to show.
                var validationMessage = ViewModels.Payment.PaymentsViewModel.ValidateBillingFields(FirstName, LastName, Address1, City, ZipCode, SelectedCountryName, SelectedState);
                if (!validationMessage.Equals("Pass"))
                {
                    await billingShippingPageRef.DisplayAlert("", validationMessage, strings.OK);
                    return;
                }
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var address = new CustomerAddressModel
                {
                    FirstName = FirstName,
                    LastName = LastName,
                    Address1 = Address1,
                    Address2 = Address2,
                    City = City,
                    State = SelectedState.StateId,
                    CountryCode = SelectedCountryName.CountryCode,
                    ZipCode = ZipCode,
                    C_id = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty)
                };
                var serviceModule = IocHelper.Resolve<IServiceModule>();
                // Both endpoints receive the same address model; the form mode alone decides which
                // one is called.
                var response = ShowShippingLayout
                    ? await serviceModule.SubmitShippingAddress(address)
                    : await serviceModule.SubmitBillingAddress(address);
                DependencyService.Get<IProgressService>().HideProgress();
                // The server's message is shown whatever the outcome; the page returns only when
                // the status is OK and Success is true.
                await billingShippingPageRef.DisplayAlert("", response.Data.Message, strings.OK);
                if (response.Data.StatusCode == HttpStatusCode.OK && response.Data.Success)
                {
                    await billingShippingPageRef.ExecuteBack();
                }
            }
            catch (Exception ex)
            {
                // Hidden here as well because the exception may come after ShowProgress was
                // called.
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PayBillShipViewModel.cs"},
                    {"Where","ExecuteSubmitAddress()"}
                });
            }
        }
    }
}
