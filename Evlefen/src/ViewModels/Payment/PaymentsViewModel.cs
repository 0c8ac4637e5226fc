/*
 * Drives the payments screen. It loads the customer's saved billing address and card digits, lets
 * the user enter a new card, and lets the user edit the billing address. Server calls go through
 * the resolved service module, using the customer id read from settings. Outcomes are shown as
 * alerts on the page held since construction. Boolean flags switch between the card section
 * (ShowAddCardView, ShowAddCardFields) and the address editor (ShowEditingFields). If the user
 * rejects the shown address while adding a card, a flag keeps the card so the address save sends
 * it afterwards and then reloads the billing summary. Each async method catches its own exceptions
 * and reports them to App Center Crashes.
 */
using Microsoft.AppCenter.Crashes;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.BusinessObjects.Model.Address;
using Evlefen.BusinessObjects.Model.Country;
using Evlefen.BusinessObjects.Model.Payment;
using Evlefen.BusinessObjects.Model.States;
using Evlefen.DependencyInjection;
using Evlefen.Views.Payment;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Payment
{
    /// <summary>
    /// View model for the payments page. It holds that page instance and cannot be built without
    /// one.
    /// </summary>
    public class PaymentsViewModel : BaseViewModel
    {
        /// <summary>
        /// This page shows every alert in this class. It also resets the scroll, hides the state
        /// picker and supplies the menu and home handlers.
        /// </summary>
        private readonly PaymentsPage paymentsPageRef;
        /// <summary>
        /// Each command property creates its Command on first read and returns that same instance
        /// afterwards, so bindings always see one object.
        /// </summary>
        private Command _AddCardTappedCommand;
        public Command AddCardTapped
        {
            get => _AddCardTappedCommand ?? (_AddCardTappedCommand = new Command(ExecuteAddCardTapped));
        }
        /// <summary>
        /// True by default so the card section shows on load. It is set false only while the
        /// address editor is open.
        /// </summary>
        private bool _ShowAddCardView = true;
        public bool ShowAddCardView
        {
            get => _ShowAddCardView;
            set => SetProperty(ref _ShowAddCardView, value);
        }
        /// <summary>
        /// Says whether the card entry inputs are expanded. ExecuteAddCardTapped toggles it, and
        /// the address flows also set it.
        /// </summary>
        private bool _ShowAddCardFields;
        public bool ShowAddCardFields
        {
            get => _ShowAddCardFields;
            set => SetProperty(ref _ShowAddCardFields, value);
        }
        /// <summary>
        /// Holds one of two resource paths. ExecuteEditCloseEditFields compares against the close
        /// path by exact string, so that literal must match the one set in ExecuteAddCardTapped.
        /// </summary>
        private string _AddOrCloseImg = "resource://Evlefen.Images.add-light-blue.svg";
        public string AddOrCloseImg
        {
            get => _AddOrCloseImg;
            set => SetProperty(ref _AddOrCloseImg, value);
        }
        /// <summary>
        /// Stays null until the card form is first opened. SetMonthAndYearPickerItemSources builds
        /// a new list on every open.
        /// </summary>
        private ObservableCollection<Month> _MonthsItemSource;
        public ObservableCollection<Month> MonthsItemSource
        {
            get => _MonthsItemSource;
            set => SetProperty(ref _MonthsItemSource, value);
        }
        private ObservableCollection<string> _YearsItemSource;
        public ObservableCollection<string> YearsItemSource
        {
            get => _YearsItemSource;
            set => SetProperty(ref _YearsItemSource, value);
        }
        /// <summary>
        /// The async lambda lets the Command await the submit. Exceptions are caught inside
        /// ExecuteSubmitCardDetails and do not reach the Command.
        /// </summary>
        private Command SubmitCardDetailsCommand;
        public Command SubmitCardDetails
        {
            get
            {
                return SubmitCardDetailsCommand ?? (SubmitCardDetailsCommand = new Command(async () => await ExecuteSubmitCardDetails()));
            }
        }
        private string _CardNumber;
        public string CardNumber
        {
            get => _CardNumber;
            set => SetProperty(ref _CardNumber, value);
        }
        private string _NameOnCard;
        public string NameOnCard
        {
            get => _NameOnCard;
            set => SetProperty(ref _NameOnCard, value);
        }
        private string _SecurityCvv;
        public string SecurityCvv
        {
            get => _SecurityCvv;
            set => SetProperty(ref _SecurityCvv, value);
        }
        /// <summary>
        /// The setter assigns the field without raising change notification. The picker is cleared
        /// through MonthSelectedIndex instead, as ClearAddCardFields does.
        /// </summary>
        private Month _selectedExpirationMonth;
        public Month SelectedExpirationMonth
        {
            get => _selectedExpirationMonth;
            set => _selectedExpirationMonth = value;
        }
        /// <summary>
        /// Holds the chosen year string from YearsItemSource, or null when none is chosen.
        /// ValidateFields rejects null, and SubmitCardDetailsToServer joins it into the expiry
        /// date.
        /// </summary>
        private string _selectedExpirationYear;
        public string SelectedExpirationYear
        {
            get => _selectedExpirationYear;
            set => _selectedExpirationYear = value;
        }
        /// <summary>
        /// A value of -1 means no picker selection. ClearAddCardFields sets it to clear the shown
        /// choice.
        /// </summary>
        private int _MonthSelectedIndex;
        public int MonthSelectedIndex
        {
            get => _MonthSelectedIndex;
            set => SetProperty(ref _MonthSelectedIndex, value);
        }
        private int _YearSelectedIndex;
        public int YearSelectedIndex
        {
            get => _YearSelectedIndex;
            set => SetProperty(ref _YearSelectedIndex, value);
        }
        /// <summary>
        /// Multi-line text built by FormatAddress. It is shown in the confirmation alert before a
        /// card is sent.
        /// </summary>
        private string _fullBillingAddress = string.Empty;
        public string FullBillingAddress
        {
            get => _fullBillingAddress;
            set => SetProperty(ref _fullBillingAddress, value);
        }
        /// <summary>
        /// Set from the card number in the billing response as received. This class does not
        /// shorten it.
        /// </summary>
        private string _CardNumberLast4 = string.Empty;
        public string Last4Digits
        {
            get => _CardNumberLast4;
            set => SetProperty(ref _CardNumberLast4, value);
        }
        /// <summary>
        /// The B_ fields back the address editor and are sent by ExecuteSubmitBillingAddress.
        /// B_State is not read there, because the state comes from SelectedState. B_Address2 is
        /// optional and is never validated.
        /// </summary>
        private string b_firstname;
        public string B_FirstName
        {
            get => b_firstname;
            set => SetProperty(ref b_firstname, value);
        }
        private string b_lastname;
        public string B_LastName
        {
            get => b_lastname;
            set => SetProperty(ref b_lastname, value);
        }
        private string b_address1;
        public string B_Address1
        {
            get => b_address1;
            set => SetProperty(ref b_address1, value);
        }
        private string b_address2 = string.Empty;
        public string B_Address2
        {
            get => b_address2;
            set => SetProperty(ref b_address2, value);
        }
        private string b_city;
        public string B_City
        {
            get => b_city;
            set => SetProperty(ref b_city, value);
        }
        private string b_state;
        public string B_State
        {
            get => b_state;
            set => SetProperty(ref b_state, value);
        }
        private string b_zipcode;
        public string B_Zipcode
        {
            get => b_zipcode;
            set => SetProperty(ref b_zipcode, value);
        }
        private bool _showEditingFields;
        public bool ShowEditingFields
        {
            get => _showEditingFields;
            set => SetProperty(ref _showEditingFields, value);
        }
        private Command CloseEditFieldsCommand;
        public Command CloseEditFields
        {
            get => CloseEditFieldsCommand ?? (CloseEditFieldsCommand = new Command(ExecuteEditCloseEditFields));
        }
        private Command CountryPickerFocusedCommand;
        public Command CountryPickerFocused
        {
            get => CountryPickerFocusedCommand ?? (CountryPickerFocusedCommand = new Command(ExecuteCountryFocused));
        }
        private Command StatePickerFocusedCommand;
        public Command StatePickerFocused
        {
            get => StatePickerFocusedCommand ?? (StatePickerFocusedCommand = new Command(async () => await ExecuteStateFocused()));
        }
        /// <summary>
        /// Filled by GetCountriesData after the billing address loads. It is left unchanged when
        /// that call does not return HTTP OK.
        /// </summary>
        private ObservableCollection<Country> _CountriesItemSource;
        public ObservableCollection<Country> CountriesItemSource
        {
            get => _CountriesItemSource;
            set => SetProperty(ref _CountriesItemSource, value);
        }
        /// <summary>
        /// Replaced with the states of the selected country each time the country picker loses
        /// focus or the state picker gains focus.
        /// </summary>
        private ObservableCollection<State> _StatesItemSource;
        public ObservableCollection<State> StatesItemSource
        {
            get => _StatesItemSource;
            set => SetProperty(ref _StatesItemSource, value);
        }
        /// <summary>
        /// Like the expiry selections, this setter raises no notification. ExecuteCountryFocused,
        /// the state loaders and the address submit read the value directly.
        /// </summary>
        private Country _selectedCountryName;
        public Country SelectedCountryName
        {
            get => _selectedCountryName;
            set => _selectedCountryName = value;
        }
        private State _selectedState;
        public State SelectedState
        {
            get => _selectedState;
            set => _selectedState = value;
        }
        /// <summary>
        /// -1 clears the picker. ClearBillingAddressFields uses this for both address pickers.
        /// </summary>
        private int _CountrySelectedIndex;
        public int CountrySelectedIndex
        {
            get => _CountrySelectedIndex;
            set => SetProperty(ref _CountrySelectedIndex, value);
        }
        private int _StateSelectedIndex;
        public int StateSelectedIndex
        {
            get => _StateSelectedIndex;
            set => SetProperty(ref _StateSelectedIndex, value);
        }
        /// <summary>
        /// Opens the address editor without setting the card flag. Saving from there only shows the
        /// server message and sends no card.
        /// </summary>
        private Command ClickedEditCommand;
        public Command ClickedEdit
        {
            get => ClickedEditCommand ?? (ClickedEditCommand = new Command(ExecuteEditClicked));
        }
        private Command SubmitBillingAddressCommand;
        public Command SubmitBillingAddress
        {
            get => SubmitBillingAddressCommand ?? (SubmitBillingAddressCommand = new Command(async () => await ExecuteSubmitBillingAddress()));
        }
        /// <summary>
        /// Set when the user answers No to the billing confirmation. ExecuteSubmitBillingAddress
        /// reads it to send the held card after the address saves. It is cleared when the editor
        /// closes or after a successful card submit.
        /// </summary>
        private bool isEditingBillingAddressWhileUpdatingCard;
        private Command CountryPickerUnFocusedCommand;
        public Command CountryPickerUnFocused
        {
            get => CountryPickerUnFocusedCommand ?? (CountryPickerUnFocusedCommand = new Command(async () => await ExecuteCountryUnFocused()));
        }
        public PaymentsViewModel(PaymentsPage paymentsPage) : base()
        {
            // Stored before the ClickMenu and ClickHome lines, which read handlers from this page.
            paymentsPageRef = paymentsPage;
            ShowMenuButton = true;
            IsHeaderTextVisible = true;
            HeaderText = "Payments";
            HeaderTextColor = Color.White;
            ShowRightNavMenu = true;
            RightNavImageSource = "resource://Evlefen.Images.home-white.svg";
            ClickMenu = new Command(paymentsPageRef.ExecuteMenuClicked);
            ClickHome = new Command(paymentsPageRef.ExecuteHomeClicked);
            // Not awaited, so the constructor returns while loading continues. Exceptions are
            // caught inside GetBillingAddress.
            GetBillingAddress();
        }
        /// <summary>
        /// Fetches the billing details. On success it fills the summary and card digits, then loads
        /// countries so the editor pickers are ready. It runs at construction and again after each
        /// successful address save.
        /// </summary>
        private async Task GetBillingAddress()
        {
            try
            {
                var networkService = DependencyService.Get<INetworkService>();
                if (networkService.CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    // The customer id comes from settings, or an empty string when unset. It is
                    // passed to the server as is.
                    var c_id = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    var response = await IocHelper.Resolve<IServiceModule>()
                                                    .GetBillingDetails(c_id);
                    // The body is inspected only on HTTP OK. Any other status shows the response's
                    // Status text.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // A null BillingData with Success true falls through to the next branches,
                        // and ends in the sync problem alert.
                        if (response.Success && response.BillingData != null)
                        {
                            FullBillingAddress = FormatAddress(response.BillingData);
                            Last4Digits = response.BillingData.CardDetails.CardNumber;
                            await GetCountriesData();
                        }
                        else if (response.BillingData?.ResponseMessage.Contains("Customer not found") == true)
                        {
                            bool answer = await paymentsPageRef.DisplayAlert("",
                                                                                "Looks like you haven't placed an order with us. Would you like to place one?",
                                                                                strings.Yes,
                                                                                strings.No);
                            if (answer)
                            {
                                // Opens the URL stored under the recoURL setting in the system
                                // browser, or a fixed default when that setting is absent.
                                await Browser.OpenAsync(DependencyService.Get<ISettingsService>().GetValueOrDefault("recoURL", "https://www.vitaminshop.example"));
                            }
                        }
                        else
                        {
                            await paymentsPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                        }
                        // The alerts above are awaited first, so the progress indicator stays
                        // visible until the user dismisses them. On success it also waits for the
                        // countries load.
                        DependencyService.Get<IProgressService>().HideProgress();
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                        await paymentsPageRef.DisplayAlert("", response.Status, strings.OK);
                    }
                }
                else
                {
                    // Nothing was shown as progress on this path, so there is nothing to hide.
                    await paymentsPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PaymentsViewModel.cs"},
                    {"Where","GetBillingAddress()"}
                });
            }
        }
        /// <summary>
        /// Builds four lines, or five when Address2 is non-empty. Example: First, Last, "1 Main
        /// St", empty Address2, City "Springfield", State "IL", ZipCode "62701", CountryName "US"
        /// gives "First Last\n1 Main St\nSpringfield, IL 62701\nUS".
        /// </summary>
        private string FormatAddress(BillingData billing)
        {
            var newLine = "\n";
            var addr = billing.FirstName + " " + billing.LastName + newLine
                        + billing.Address1 + newLine;
            // Both null and empty Address2 skip the line, so no blank line appears.
            if (!string.IsNullOrEmpty(billing.Address2))
            {
                addr += billing.Address2 + newLine;
            }
            addr += billing.City + ", " + billing.State + " " + billing.ZipCode + newLine
                + billing.CountryName;
            return addr;
        }
        /// <summary>
        /// Toggles the card form. The parameter is ignored. Code calls it with null to close the
        /// form after a successful submit, which only works if the form was open.
        /// </summary>
        private void ExecuteAddCardTapped(object obj)
        {

            if (ShowAddCardFields)
            {
                //hide fields
                ShowAddCardFields = false;
                AddOrCloseImg = "resource://Evlefen.Images.add-light-blue.svg";
                // Clearing on hide means the form always reopens empty.
                ClearAddCardFields();
            }
            else
            {
                //show fields
                ShowAddCardFields = true;
                AddOrCloseImg = "resource://Evlefen.Images.close.svg";
                // Rebuilt on each open, which also replaces the lists the pickers are bound to.
                SetMonthAndYearPickerItemSources();
            }
        }
        private void SetMonthAndYearPickerItemSources()
        {
            // MonthNumber is a two-digit string, and SubmitCardDetailsToServer uses it in the
            // expiry date.
            MonthsItemSource = new ObservableCollection<Month>()
            {
                new Month(){MonthNumber="01",MonthName="January"},
                new Month(){MonthNumber="02",MonthName="February"},
                new Month(){MonthNumber="03",MonthName="March"},
                new Month(){MonthNumber="04",MonthName="April"},
                new Month(){MonthNumber="05",MonthName="May"},
                new Month(){MonthNumber="06",MonthName="June"},
                new Month(){MonthNumber="07",MonthName="July"},
                new Month(){MonthNumber="08",MonthName="August"},
                new Month(){MonthNumber="09",MonthName="September"},
                new Month(){MonthNumber="10",MonthName="October"},
                new Month(){MonthNumber="11",MonthName="November"},
                new Month(){MonthNumber="12",MonthName="December"},
            };
            // Uses the device's local clock. The list runs from the current year through 20 years
            // later inclusive, 21 entries, e.g. year Y gives "Y" … "Y+20".
            var now = DateTime.Now.Year;
            var later = now + 20;
            var years = new List<string>();
            for (int i = now; i <= later; i++)
            {
                years.Add(i.ToString());
            }
            YearsItemSource = new ObservableCollection<string>(years);
        }
        /// <summary>
        /// Validates the card input, then asks the user to confirm the billing address. Yes sends
        /// the card now. No moves to the address editor and defers the card until the address is
        /// saved.
        /// </summary>
        private async Task ExecuteSubmitCardDetails()
        {
            try
            {
                var networkService = DependencyService.Get<INetworkService>();
                if (networkService.CheckInternetConnection())
                {

                    var validationMessage = ValidateFields();
                    // "Pass" is a sentinel compared exactly. Any other string is a message for the
                    // user.
                    if (validationMessage.Equals("Pass"))
                    {
                        var displayBilling = await paymentsPageRef.DisplayAlert("Is this your billing address?",
                                                                                    FullBillingAddress,
                                                                                    "Yes",
                                                                                    "No, Edit my billing address");
                        // DisplayAlert returns true for the first button, "Yes", and false for the
                        // second.
                        if (displayBilling.Equals(false))
                        {
                            ShowAddCardView = false;
                            ShowAddCardFields = false;
                            ShowEditingFields = true;
                            // Scrolled back so the editor, which replaces the card section, starts
                            // at the top.
                            await paymentsPageRef.ResetScroll();
                            // Set after the view switch. The card inputs are hidden but not
                            // cleared, so SubmitCardDetailsToServer can still read them later.
                            isEditingBillingAddressWhileUpdatingCard = true;
                        }
                        else
                        {
                            await SubmitCardDetailsToServer();
                        }
                    }
                    else
                    {
                        await paymentsPageRef.DisplayAlert("", validationMessage, strings.OK);
                    }
                }
                else
                {
                    await paymentsPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
                // Reached on every path that does not throw, including paths that never showed
                // progress. SubmitCardDetailsToServer has already hidden it on its own path.
                DependencyService.Get<IProgressService>().HideProgress();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PaymentsViewModel.cs"},
                    {"Where","ExecuteSubmitCardDetails()"}
                });
            }
        }
        /// <summary>
        /// Sends the entered card and shows the server's message. It returns the response so
        /// ExecuteSubmitBillingAddress can judge success. It returns null when an exception is
        /// caught.
        /// </summary>
        private async Task<SubmitCardDetailsResponseModel> SubmitCardDetailsToServer()
        {
            try
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                var reqModel = new SubmitCardDetailsRequestModel
                {
                    Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                    CardName = NameOnCard,
                    CardNumber = CardNumber,
                    ExpirationDate = SelectedExpirationYear + "-" + SelectedExpirationMonth.MonthNumber,
                    CardCode = SecurityCvv
                };
                var response = await IocHelper.Resolve<IServiceModule>()
                                                .SubmitCardDetails(reqModel);
                // Both the HTTP status and the body's Success flag must hold to count as success.
                if (response.StatusCode == HttpStatusCode.OK && response.Success)
                {
                    // Closes the form when it is open. In the deferred-card path the form is
                    // hidden, so this call opens it, and ExecuteSubmitBillingAddress toggles it
                    // closed again.
                    ExecuteAddCardTapped(null);
                    // Hidden before the alert, which waits for the user.
                    DependencyService.Get<IProgressService>().HideProgress();
                    await paymentsPageRef.DisplayAlert("", response.Data.Message, strings.OK);
                    // Clears the inputs again after the toggle, which is harmless when the toggle
                    // already closed the form.
                    ClearAddCardFields();
                }
                else
                {
                    DependencyService.Get<IProgressService>().HideProgress();
                    await paymentsPageRef.DisplayAlert("", response.Data.Message, strings.OK);
                }
                // Returned on both branches. The caller checks Success itself.
                return response;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PaymentsViewModel.cs"},
                    {"Where","ExecuteSubmitCardDetails()"}
                });
                return null;
            }
        }
        /// <summary>
        /// Checks in a fixed order and returns the first failure. Presence checks come first, then
        /// digits-only checks, then length. Example: "4111 1111" fails the digit check because of
        /// the space, and an 11-digit number fails the length check. The regex accepts only ASCII
        /// 0-9, and the CVV has no length check.
        /// </summary>
        private string ValidateFields()
        {
            Regex digitsOnly = new Regex(@"^[0-9]+$");
            if (string.IsNullOrWhiteSpace(CardNumber))
            {
                return "Please enter your card number";
            }
            else if (string.IsNullOrWhiteSpace(NameOnCard))
            {
                return "Please enter the name on the card";
            }
            else if (SelectedExpirationMonth == null)
            {
                return "Please select your card expiry month";
            }
            else if (SelectedExpirationYear == null)
            {
                return "Please select your card expiry year";
            }
            else if (string.IsNullOrWhiteSpace(SecurityCvv))
            {
                return "Please enter your card's security code (CVV)";
            }
            else if (!digitsOnly.IsMatch(CardNumber))
            {
                return "Please check your card number. It should only contain numbers";
            }
            else if (!digitsOnly.IsMatch(SecurityCvv))
            {
                return "Please check your CVV. It should only contain numbers";
            }
            else if (CardNumber.Length < 12)
            {
                return "Please enter a valid card number";
            }
            else
            {
                return "Pass";
            }
        }
        /// <summary>
        /// Returns from the address editor to the card section, dropping a card held for the
        /// address. The icon is reset only if it currently shows close, so an already-closed state
        /// is left alone.
        /// </summary>
        private void ExecuteEditCloseEditFields(object obj)
        {
            ShowAddCardView = true;
            ShowEditingFields = false;
            isEditingBillingAddressWhileUpdatingCard = false;
            if (AddOrCloseImg.Equals("resource://Evlefen.Images.close.svg"))
            {
                AddOrCloseImg = "resource://Evlefen.Images.add-light-blue.svg";
            }
        }
        /// <summary>
        /// When the country picker gains focus, clears any chosen state so a state from the
        /// previous country is not kept.
        /// </summary>
        private void ExecuteCountryFocused(object obj)
        {
            try
            {
                if (SelectedState != null)
                {
                    // The index is reset before the object so the picker shows no selection.
                    StateSelectedIndex = -1;
                    SelectedState = null;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PaymentsViewModel.cs"},
                    {"Where","ExecuteCountryFocused()"}
                });
            }
        }
        /// <summary>
        /// Loads the states of the chosen country when the country picker loses focus. Unlike
        /// ExecuteStateFocused, it does not check the connection first.
        /// </summary>
        private async Task ExecuteCountryUnFocused()
        {
            try
            {
                // If no country is chosen it does nothing, and the state list stays as it was.
                if (SelectedCountryName != null)
                {
                    var response = await IocHelper.Resolve<IServiceModule>().GetStatesByCountryCode(SelectedCountryName.CountryCode);
                    if (response.StatusCode == HttpStatusCode.OK && response.Data != null)
                    {
                        StatesItemSource = new ObservableCollection<State>(response.Data.States);
                    }
                    else
                    {
                        // Hides the state picker when states could not be loaded, so the user
                        // cannot open an empty or stale list.
                        paymentsPageRef.HideStatePicker();
                        await paymentsPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PaymentsViewModel.cs"},
                    {"Where","ExecuteCountryUnFocused()"}
                });
            }
        }
        /// <summary>
        /// Fetches states again each time the state picker gains focus. It needs a connection and a
        /// chosen country, and otherwise hides the picker or alerts.
        /// </summary>
        private async Task ExecuteStateFocused()
        {
            try
            {
                var networkService = DependencyService.Get<INetworkService>();
                if (networkService.CheckInternetConnection())
                {
                    if (SelectedCountryName != null)
                    {
                        var response = await IocHelper.Resolve<IServiceModule>().GetStatesByCountryCode(SelectedCountryName.CountryCode);
                        if (response.StatusCode == HttpStatusCode.OK && response.Data != null)
                        {
                            StatesItemSource = new ObservableCollection<State>(response.Data.States);
                        }
                        else
                        {
                            paymentsPageRef.HideStatePicker();
                            await paymentsPageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                        }
                    }
                    else
                    {
                        paymentsPageRef.HideStatePicker();
                        await paymentsPageRef.DisplayAlert("", "Please select your country first", strings.OK);
                    }
                }
                else
                {
                    await paymentsPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PaymentsViewModel.cs"},
                    {"Where","ExecuteStateFocused()"}
                });
            }
        }
        /// <summary>
        /// Loads all countries for the address editor. A non-OK status is ignored without an alert.
        /// </summary>
        private async Task GetCountriesData()
        {
            try
            {

                var networkService = DependencyService.Get<INetworkService>();
                if (networkService.CheckInternetConnection())
                {
                    var response = await IocHelper.Resolve<IServiceModule>().GetAllCountries();
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // Replaces the whole collection, so any previous country index is relative
                        // to the new list.
                        CountriesItemSource = new ObservableCollection<Country>(response.Data.Countries);
                    }
                }
                else
                {
                    await paymentsPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PaymentsViewModel.cs"},
                    {"Where","GetCountriesData()"}
                });
            }
        }
        /// <summary>
        /// Opens the address editor by hiding both card views. The card flag is left unchanged.
        /// </summary>
        private void ExecuteEditClicked()
        {
            ShowAddCardView = false;
            ShowAddCardFields = false;
            ShowEditingFields = true;
        }
        /// <summary>
        /// Validates and saves the edited address. If a card is held, it sends that card next. It
        /// then returns to the card section and reloads the billing summary from the server.
        /// </summary>
        private async Task ExecuteSubmitBillingAddress()
        {
            try
            {
                var networkService = DependencyService.Get<INetworkService>();
                if (networkService.CheckInternetConnection())
                {
                    // Address2 and B_State are not part of validation. The state comes from
                    // SelectedState.
                    var validate = ValidateBillingFields(B_FirstName, B_LastName, B_Address1, B_City, B_Zipcode, SelectedCountryName, SelectedState);
                    if (validate.Equals("Pass"))
                    {
                        DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                        // The server gets StateId and CountryCode from the picker objects, not
                        // their display names.
                        var callModel = new CustomerAddressModel
                        {
                            FirstName = B_FirstName,
                            LastName = B_LastName,
                            Address1 = B_Address1,
                            Address2 = B_Address2,
                            City = B_City,
                            State = SelectedState.StateId,
                            CountryCode = SelectedCountryName.CountryCode,
                            ZipCode = B_Zipcode,
                            C_id = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty)
                        };
                        var response = await IocHelper.Resolve<IServiceModule>().SubmitBillingAddress(callModel);
                        // Success is judged from the body's own StatusCode and Success, not the
                        // outer response status.
                        if (response.Data.StatusCode == HttpStatusCode.OK && response.Data.Success)
                        {
                            // Hidden before the card submit, which shows and hides its own
                            // progress.
                            DependencyService.Get<IProgressService>().HideProgress();
                            if (isEditingBillingAddressWhileUpdatingCard)
                            {
                                var result = await SubmitCardDetailsToServer();
                                // A null result from a caught exception counts as failure.
                                if (result?.Success == true)
                                {
                                    isEditingBillingAddressWhileUpdatingCard = false;
                                    // Toggles the card form closed after the earlier toggle inside
                                    // SubmitCardDetailsToServer opened it.
                                    ExecuteAddCardTapped(null);
                                }
                                else
                                {
                                    // Re-shows the card inputs with their values kept. The flag
                                    // stays set, so the next address save tries the card again.
                                    ShowAddCardFields = true;
                                }
                            }
                            else
                            {
                                await paymentsPageRef.DisplayAlert("", response.Data.Message, strings.OK);
                            }
                            // Runs on both card outcomes and on the address-only path, returning
                            // to the card section.
                            ShowAddCardView = true;
                            ShowEditingFields = false;
                            ClearBillingAddressFields();
                            // Awaited so the summary used by the next card confirmation shows the
                            // saved address. It also reloads the countries.
                            await GetBillingAddress();
                        }
                        else
                        {
                            DependencyService.Get<IProgressService>().HideProgress();
                            await paymentsPageRef.DisplayAlert("", response.Data.Message, strings.OK);
                        }
                    }
                    else
                    {
                        await paymentsPageRef.DisplayAlert("", validate, strings.OK);
                    }
                }
                else
                {
                    await paymentsPageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception ex)
            {
                // Hides progress on this path because the exception can occur after progress was
                // shown.
                DependencyService.Get<IProgressService>().HideProgress();
                Crashes.TrackError(ex, new Dictionary<string, string>
                {
                    {"Filename","PayBillShipViewModel.cs"},
                    {"Where","ExecuteSubmitShippingAddress()"}
                });
            }
        }
        /// <summary>
        /// Static so it can be used outside this view model. It works like ValidateFields: the
        /// first missing field wins, and "Pass" means all are present.
        /// </summary>
        internal static string ValidateBillingFields(string firstName, string lastName, string address1, string city, string zipCode, Country country, State state)
        {
            if (string.IsNullOrWhiteSpace(firstName))
            {
                return "Please enter your first name";
            }
            else if (string.IsNullOrWhiteSpace(lastName))
            {
                return "Please enter your last name";
            }
            else if (string.IsNullOrWhiteSpace(address1))
            {
                return "Please enter address line 1";
            }
            else if (string.IsNullOrWhiteSpace(city))
            {
                return "Please enter your city";
            }
            else if (string.IsNullOrWhiteSpace(zipCode))
            {
                return "Please enter your zip code";
            }
            else if (country == null)
            {
                return "Please select your country";
            }
            else if (state == null)
            {
                return "Please select your state";
            }
            else
            {
                return "Pass";
            }
        }
        /// <summary>
        /// Resets the editor text to empty and the pickers to -1. It does not assign SelectedState
        /// or SelectedCountryName directly.
        /// </summary>
        private void ClearBillingAddressFields()
        {
            B_FirstName = string.Empty;
            B_LastName = string.Empty;
            B_Address1 = string.Empty;
            B_Address2 = string.Empty;
            B_City = string.Empty;
            B_Zipcode = string.Empty;
            StateSelectedIndex = -1;
            CountrySelectedIndex = -1;
        }
        /// <summary>
        /// Clears the typed inputs and both expiry selections. The -1 indices clear the pickers,
        /// because the Selected properties raise no notification.
        /// </summary>
        private void ClearAddCardFields()
        {
            CardNumber = string.Empty;
            NameOnCard = string.Empty;
            SecurityCvv = string.Empty;
            SelectedExpirationMonth = null;
            SelectedExpirationYear = null;
            MonthSelectedIndex = -1;
            YearSelectedIndex = -1;
        }
    }
}
