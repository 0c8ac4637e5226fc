/*
 * Drives a page that shows a customer's standing order and lets them move the next order date,
 * follow shipment tracking or cancel the shipment. GetScheduledDate loads the order through
 * IServiceModule and fills the bindable properties. SetTrackingInfo and SetDates turn the response
 * into display text and date limits, and the AutoShip flag decides which of the change-date and
 * chat layouts show. Date changes come from the radio options and calendar taps, which set
 * UserSelectedDate for ExecuteSubmitDate, or from platform date pickers handed a DateSelected
 * callback; they end in a change request and a reload. When ShowCancelShipment is set,
 * cancellation first shows a reasons popup and waits for its "ReasonsAndComment" message before
 * PerformCancelOrder runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.DependencyInjection;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model.Cancellation;
using Evlefen.DependencyInjection;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen
{
    /// <summary>
    /// Members used here but not declared here, such as SetProperty, navigationRef, ShowDatePicker,
    /// ShowAlertPopup, ShowMenuButton and ClickBack, come from BaseViewModel.
    /// </summary>
    public class ScheduleViewModel : BaseViewModel
    {
        /// <summary>
        /// The page behind this view model; it shows every alert, hosts the date pickers, scrolls
        /// and performs back navigation for it.
        /// </summary>
        private readonly SchedulePage schedulePageRef;
        /// <summary>
        /// Guard for the two-argument DateSelected. It is false while a date change request is in
        /// flight, so a second submission during that time is dropped instead of sent. Both the
        /// normal end of that method and its catch set it back to true.
        /// </summary>
        private bool canSubmitDate = true;
        /// <summary>
        /// GetScheduledDate is started without being awaited, so the constructor returns before the
        /// order loads. The properties keep their field defaults until the response arrives, and
        /// any failure is handled inside that method.
        /// </summary>
        public ScheduleViewModel(INavigation navigation, SchedulePage schedulePage)
        {
            schedulePageRef = schedulePage;
            navigationRef = navigation;
            ShowMenuButton = true;
            MenuImageSource = "resource://Evlefen.Images.menu-navy.svg";
            ClickBack = new Xamarin.Forms.Command(async () =>
            {
                await schedulePageRef.ExecuteBack();
            });
            GetScheduledDate();
            // TrackingClicked and DayTapped are created once here, unlike the command properties
            // further down, which are rebuilt on every read.
            TrackingClicked = new Command<object>(TrackingNumberClicked);
            DayTapped = new Command<object>(ExecuteDayTapped);
        }
        public ICommand TrackingClicked { get; }

        public ICommand DayTapped { get; set; }

        #region Fields

        ///////Fields

        private bool _ShowNoOrderLayout;

        private bool _ShowMainLayout;

        /// <summary>
        /// Default text for the no-order layout, taken from the localized strings resource.
        /// </summary>
        private string _NoOrderText = strings.NoPacksAvailable;

        /// <summary>
        /// Next order date string exactly as the server sent it. ExecuteSelectedOrderDate and
        /// GetDate parse it again with DateTime.Parse, so its format must parse under the current
        /// culture.
        /// </summary>
        private string _next_order_date;

        private string _last_order_date;

        /// <summary>
        /// Set by GetScheduledDate from AutoShip; it also decides the branch taken in
        /// OpenDatePicker and CancelShipment.
        /// </summary>
        private bool _ShowCancelShipment;

        private bool _ShowBeginChatAutoShipOff;

        private string _LastDayDateTxt;

        private string _TrueOrderDateTxt;

        /// <summary>
        /// Starts empty and stays empty when the response has no last order date, because SetDates
        /// only sets it when one is present.
        /// </summary>
        private string _LastOrderProcessedDateTxt = "";

        private string _ExpectedDeliveryDateTxt;

        /// <summary>
        /// Earliest date the pickers may offer, set by SetDates from the transit and restricted
        /// ship days.
        /// </summary>
        private DateTime _MinDate;

        /// <summary>
        /// Date to be submitted. It is set by the one-week and two-week options or by a calendar
        /// day tap, and ExecuteSubmitDate reads it.
        /// </summary>
        private DateTime _UserSelectedDate;

        private Command _AlertOkCommand;

        private bool _ShowFlashUpdatedDate;

        private string _TrackingNumber;

        private string _TrackingUrl;

        private bool _ShowTrackingView;

        private bool _ShowTrackingLabel;

        private bool _ShowChangeOrderLayout;

        /// <summary>
        /// Starts true, so the button is visible before the first load; GetScheduledDate then sets
        /// it from AutoShip.
        /// </summary>
        private bool _ShowChangeOrderButton = true;

        private bool _ShowCalenderLayout;

        private string _OneWeekPushDate;

        private string _TwoWeeksPushDate;

        /// <summary>
        /// The three radio fields hold image resource paths, not booleans. Selection is shown by
        /// swapping each path between the checked and unchecked images.
        /// </summary>
        private string _OneWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";

        private string _TwoWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";

        private string _CustomWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";

        /// <summary>
        /// Placeholder shown until a calendar day is tapped; ExecuteCancelChangeOrder restores this
        /// same text.
        /// </summary>
        private string _CustomOrderDateTxt = "Select a new order date";

        private bool _ShowUpdateOrderButton;

        private bool _HideAutoShipLabels;

        #endregion

        ///////Properties

        #region Properties


        public bool ShowNoOrderLayout
        {
            get { return _ShowNoOrderLayout; }
            set { SetProperty(ref _ShowNoOrderLayout, value); }
        }

        public bool ShowMainLayout
        {
            get { return _ShowMainLayout; }
            set { SetProperty(ref _ShowMainLayout, value); }
        }

        public string NoOrderText
        {
            get { return _NoOrderText; }
            set { SetProperty(ref _NoOrderText, value); }
        }

        public string NextOrderDate
        {
            get { return _next_order_date; }
            set { SetProperty(ref _next_order_date, value); }
        }

        public string LastOrderDate
        {
            get { return _last_order_date; }
            set { SetProperty(ref _last_order_date, value); }
        }

        public bool ShowCancelShipment
        {
            get { return _ShowCancelShipment; }
            set { SetProperty(ref _ShowCancelShipment, value); }
        }

        public bool ShowBeginChatAutoShipOff
        {
            get { return _ShowBeginChatAutoShipOff; }
            set { SetProperty(ref _ShowBeginChatAutoShipOff, value); }
        }

        public string LastDayDateTxt
        {
            get { return _LastDayDateTxt; }
            set { SetProperty(ref _LastDayDateTxt, value); }
        }
        public string TrueOrderDateTxt
        {
            get { return _TrueOrderDateTxt; }
            set { SetProperty(ref _TrueOrderDateTxt, value); }
        }

        public string LastOrderProcessedDateTxt
        {
            get { return _LastOrderProcessedDateTxt; }
            set { SetProperty(ref _LastOrderProcessedDateTxt, value); }
        }

        public string ExpectedDeliveryDateTxt
        {
            get { return _ExpectedDeliveryDateTxt; }
            set { SetProperty(ref _ExpectedDeliveryDateTxt, value); }
        }

        public string TrackingNumber
        {
            get { return _TrackingNumber; }
            set { SetProperty(ref _TrackingNumber, value); }
        }

        public string TrackingUrl
        {
            get { return _TrackingUrl; }
            set { SetProperty(ref _TrackingUrl, value); }
        }

        public bool ShowTrackingView
        {
            get { return _ShowTrackingView; }
            set { SetProperty(ref _ShowTrackingView, value); }
        }

        public bool ShowTrackingLabel
        {
            get { return _ShowTrackingLabel; }
            set { SetProperty(ref _ShowTrackingLabel, value); }
        }

        public DateTime MinDate
        {
            get => _MinDate;
            set => SetProperty(ref _MinDate, value);
        }

        public DateTime UserSelectedDate
        {
            get => _UserSelectedDate;
            set => SetProperty(ref _UserSelectedDate, value);
        }

        public Command AlertOkCommand
        {
            // Built on first read and cached afterwards; it runs the same submit as
            // UpdateOrderDate.
            get => _AlertOkCommand ?? (_AlertOkCommand = new Command(ExecuteSubmitDate));
        }

        public bool ShowFlashUpdatedDate
        {
            get { return _ShowFlashUpdatedDate; }
            set { SetProperty(ref _ShowFlashUpdatedDate, value); }
        }

        public bool ShowChangeOrderLayout
        {
            get { return _ShowChangeOrderLayout; }
            set { SetProperty(ref _ShowChangeOrderLayout, value); }
        }
        public bool ShowChangeOrderButton
        {
            get { return _ShowChangeOrderButton; }
            set { SetProperty(ref _ShowChangeOrderButton, value); }
        }

        public bool ShowCalenderLayout
        {
            get { return _ShowCalenderLayout; }
            set { SetProperty(ref _ShowCalenderLayout, value); }
        }

        /// <summary>
        /// This command property and the others below build a new Command on each read, so two
        /// reads give two instances with the same action.
        /// </summary>
        public ICommand ChangeOrderDateTapped
        {
            get { return new Command(ExecuteShowChangeOrderLayout); }
        }

        public ICommand SelectedOrderDate
        {
            // The command parameter is the option key; ExecuteSelectedOrderDate lists the accepted
            // values.
            get { return new Command((x) => { ExecuteSelectedOrderDate(x); }); }
        }

        public string OneWeekPushDate
        {
            get { return _OneWeekPushDate; }
            set { SetProperty(ref _OneWeekPushDate, value); }
        }

        public string TwoWeeksPushDate
        {
            get { return _TwoWeeksPushDate; }
            set { SetProperty(ref _TwoWeeksPushDate, value); }
        }

        public string OneWeekRadioBtn
        {
            get { return _OneWeekRadioBtn; }
            set { SetProperty(ref _OneWeekRadioBtn, value); }
        }

        public string TwoWeekRadioBtn
        {
            get { return _TwoWeekRadioBtn; }
            set { SetProperty(ref _TwoWeekRadioBtn, value); }
        }

        public string CustomWeekRadioBtn
        {
            get { return _CustomWeekRadioBtn; }
            set { SetProperty(ref _CustomWeekRadioBtn, value); }
        }
        public string CustomOrderDateTxt
        {
            get { return _CustomOrderDateTxt; }
            set { SetProperty(ref _CustomOrderDateTxt, value); }
        }

        public ICommand UpdateOrderDate
        {
            get { return new Command(ExecuteSubmitDate); }
        }

        public ICommand CancelBtnTapped
        {
            get { return new Command(ExecuteCancelChangeOrder); }
        }

        public bool ShowUpdateOrderButton
        {
            get { return _ShowUpdateOrderButton; }
            set { SetProperty(ref _ShowUpdateOrderButton, value); }
        }

        public bool HideAutoShipLabels
        {
            get { return _HideAutoShipLabels; }
            set { SetProperty(ref _HideAutoShipLabels, value); }
        }
        public ICommand StartChat
        {
            // Command takes an Action, so the async lambda runs fire-and-forget and the command
            // returns before the browser opens.
            get { return new Command(async () => { await ExecuteStartChat(); }); }
        }
        #endregion
        ///////Excecutables
        #region Execute

        private void ExecuteSelectedOrderDate(object x)
        {
            // Maps an option key to a new date and radio state. "1week" and "2weeks" add 7 or 14
            // days to the parsed NextOrderDate, so a next date on the 2nd becomes the 9th or the
            // 16th, and both show the update button at once. "Custom" only opens the calendar and
            // hides the button until ExecuteDayTapped picks a day. Any other key changes nothing.
            // A non-string parameter or an unparsable NextOrderDate throws, and the error is only
            // reported to App Center.
            try
            {
                switch ((string)x)
                {
                    case "1week":
                        UserSelectedDate = DateTime.Parse(NextOrderDate).AddDays(7);
                        OneWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-checked.svg";
                        TwoWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
                        CustomWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
                        ShowCalenderLayout = false;
                        ShowUpdateOrderButton = true;
                        break;

                    case "2weeks":
                        UserSelectedDate = DateTime.Parse(NextOrderDate).AddDays(14);
                        OneWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
                        TwoWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-checked.svg";
                        CustomWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
                        ShowCalenderLayout = false;
                        ShowUpdateOrderButton = true;
                        break;

                    case "Custom":
                        OneWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
                        TwoWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
                        CustomWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-checked.svg";
                        ShowCalenderLayout = true;
                        ShowUpdateOrderButton = false;
                        break;
                }
            }
            catch (Exception error)
            {
                Crashes.TrackError(error, new Dictionary<string, string> { { "Filename", "ScheduleViewModel.cs" }, { "Where", "ExecuteSelectedOrderDate()" } });
            }
        }

        /// <summary>
        /// Opens the support chat page in the system browser through Xamarin.Essentials; nothing on
        /// this page is refreshed afterwards.
        /// </summary>
        private async Task ExecuteStartChat()
        {
            await Browser.OpenAsync("https://support.vitapack.example/zendeskSupport/");
        }

        /// <summary>
        /// Single-argument variant. It sends selectedDate to ChangeOrderDate unchanged, without the
        /// reformatting, the canSubmitDate guard or the layout reset of the two-argument
        /// DateSelected. On success it shows the server's message and reloads the order.
        /// </summary>
        private async Task DateSelected(string selectedDate)
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    // The customer ID comes from saved settings and defaults to empty; in that
                    // case the request is still sent, with an empty Cid.
                    string cId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);

                    var serviceModule = IocHelper.Resolve<IServiceModule>();
                    ScheduleChangeRequestModel model = new ScheduleChangeRequestModel { Cid = cId, NextOrderDate = selectedDate };
                    var retVal = await serviceModule.ChangeOrderDate(model);

                    // Only HTTP 200 with Status "Success" counts as success. A 200 with any other
                    // status gets a generic retry message, and any other HTTP code shows the
                    // Status text itself.
                    if (retVal.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        if (retVal.Status == "Success")
                        {
                            await schedulePageRef.DisplayAlert("", retVal.Data.Message, strings.OK);
                            await GetScheduledDate();
                        }
                        else
                        {
                            await schedulePageRef.DisplayAlert("", "Sorry, looks like there was a problem. Please try again after sometime.", strings.OK);
                        }
                    }
                    else
                    {
                        await schedulePageRef.DisplayAlert("", retVal.Status, strings.OK);
                    }
                }
                else
                {
                    await schedulePageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
                // Reached after every path that does not throw, including the offline one, where
                // the progress indicator was never shown.
                DependencyService.Get<IProgressService>().HideProgress();
            }
            catch (Exception error)
            {
                // The exception's own message is shown to the user before the error is reported.
                await schedulePageRef.DisplayAlert("", "There was a problem: " + error.Message, strings.OK);
                Crashes.TrackError(error, new Dictionary<string, string> { { "Filename", "PauseSubscriptionViewModel.cs" }, { "Where", "DateSelected()" } });
            }
        }

        /// <summary>
        /// Swaps the change-order button for the option layout; ExecuteCancelChangeOrder reverses
        /// this.
        /// </summary>
        private void ExecuteShowChangeOrderLayout()
        {
            ShowChangeOrderButton = false;
            ShowChangeOrderLayout = true;
        }

        /// <summary>
        /// Returns the change-date area to its starting state: the button is back, the options are
        /// hidden, all three radios are unchecked, the calendar is closed and the custom text is
        /// reset. UserSelectedDate keeps its value.
        /// </summary>
        private void ExecuteCancelChangeOrder()
        {
            ShowChangeOrderButton = true;
            ShowChangeOrderLayout = false;
            CustomOrderDateTxt = "Select a new order date";
            OneWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
            TwoWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
            ShowUpdateOrderButton = false;
            ShowCalenderLayout = false;
            CustomWeekRadioBtn = "resource://Evlefen.Images.assessment-radiobutton-unchecked.svg";
        }

        /// <summary>
        /// The parameter must be a boxed DateTime; any other type throws InvalidCastException here,
        /// outside any try. The tapped day replaces the custom text as abbreviated month, day and
        /// year, closes the calendar and enables the update button.
        /// </summary>
        private void ExecuteDayTapped(object obj)
        {
            DateTime date = (DateTime)obj;
            UserSelectedDate = date;
            ShowCalenderLayout = false;
            CustomOrderDateTxt = date.ToString("MMM d, yyyy");
            ShowUpdateOrderButton = true;
        }

        /// <summary>
        /// Turns UserSelectedDate into text using the current culture's default format and hands it
        /// to the two-argument DateSelected. That method parses it back with the same culture and
        /// sends it as MM/dd/yyyy. The call is async void and not awaited, so the command finishes
        /// at once. If no option or day was picked, UserSelectedDate still holds DateTime's default
        /// value.
        /// </summary>
        private void ExecuteSubmitDate(object obj)
        {
            string selectedDate = UserSelectedDate.ToString();
            DateSelected(selectedDate, string.Empty);
        }
        #endregion

        #region New Code
        /// <summary>
        /// Loads the standing order and sets every layout flag from it. Only HTTP 200 with Success
        /// set fills the page; a 200 without Success shows the sync problem message, and other
        /// codes show the response's Status text. AutoShip on shows the change-date button and the
        /// cancel option and hides the chat prompt; AutoShip off does the reverse. Tracking is set
        /// before the dates, and the page scrolls only after both are done.
        /// </summary>
        private async Task GetScheduledDate()
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                    string cId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);
                    var serviceModule = IocHelper.Resolve<IServiceModule>();
                    var retVal = await serviceModule.GetStandingOrder(cId);
                    if (retVal.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        if (retVal.Success)
                        {
                            ShowMainLayout = true;
                            SetTrackingInfo(retVal);

                            if (retVal.Data.AutoShip)
                            {
                                HideAutoShipLabels = true;
                                ShowChangeOrderButton = true;
                                ShowBeginChatAutoShipOff = false;
                                ShowCancelShipment = true;
                            }
                            else
                            {
                                HideAutoShipLabels = false;
                                ShowChangeOrderButton = false;
                                ShowBeginChatAutoShipOff = true;
                                ShowCancelShipment = false;
                            }
                            SetDates(retVal);
                            schedulePageRef.SetScroll();
                        }
                        else
                        {
                            await schedulePageRef.DisplayAlert("", strings.ProblemInSync, strings.OK);
                        }
                        // Hidden here for both outcomes of a 200 response; the non-200 branch
                        // hides it before its alert instead.
                        DependencyService.Get<IProgressService>().HideProgress();
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                        await schedulePageRef.DisplayAlert("", retVal.Status, strings.OK);
                    }
                }
                else
                {
                    // When offline, the page stays as it was, with no progress shown and no retry.
                    await schedulePageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception error)
            {
                // Exceptions from the network call or from SetTrackingInfo end here; SetDates
                // catches its own.
                Crashes.TrackError(error, new Dictionary<string, string> { { "Filename", "ScheduleViewModel.cs" }, { "Where", "getScheduledDate()" } });
                DependencyService.Get<IProgressService>().HideProgress();
                await schedulePageRef.DisplayAlert("", "There was a problem", strings.OK);
            }
        }

        /// <summary>
        /// Shows the last order's tracking only when its date is present and earlier than now in
        /// local time. The tracking view shows for any past last order, but the label, number and
        /// link also need a non-empty tracking URL. These values are only ever switched on here, so
        /// a reload without a past order keeps the earlier ones. An unparsable date throws out to
        /// GetScheduledDate's catch, before the AutoShip flags and dates are set.
        /// </summary>
        private void SetTrackingInfo(StandingOrder response)
        {
            if (!string.IsNullOrEmpty(response.Data.LastOrderDate))
            {
                DateTime lastOrderDate = Convert.ToDateTime(response.Data.LastOrderDate);
                var currentDateTime = DateTime.Now;
                if (currentDateTime > lastOrderDate)
                {
                    LastOrderDate = response.Data.LastOrderDate;
                    if (!string.IsNullOrEmpty(response.Data.LastOrderTrackingUrl))
                    {
                        ShowTrackingLabel = true;
                        TrackingNumber = response.Data.LastOrderDocketNumber;
                        TrackingUrl = response.Data.LastOrderTrackingUrl;
                    }
                    ShowTrackingView = true;
                }
            }
        }

        /// <summary>
        /// The three required dates are converted first, and each later step runs only if the ones
        /// before it succeeded. If any conversion fails, nothing after it is set, and the error is
        /// only reported.
        /// </summary>
        private void SetDates(StandingOrder standingOrder)
        {
            try
            {
                DateTime nextOrderDate = Convert.ToDateTime(standingOrder.Data.NextOrderDate);
                DateTime trueOrderDate = Convert.ToDateTime(standingOrder.Data.TrueOrderDate);
                DateTime lastDayOrderChange = Convert.ToDateTime(standingOrder.Data.LastDayOrderChange);
                if (!string.IsNullOrWhiteSpace(standingOrder.Data.LastOrderDate))
                {
                    DateTime lastOrderDate = Convert.ToDateTime(standingOrder.Data.LastOrderDate);
                    LastOrderProcessedDateTxt = lastOrderDate.ToString("MMM d, yyyy");
                }
                // Under an English culture, a next order date of March 2 gives "MAR, 2nd": the
                // month is abbreviated and upper-cased, and GetDateSuffix appends the ordinal. The
                // push dates below then read "March, 9" and "March, 16".
                ExpectedDeliveryDateTxt = nextOrderDate.ToString("MMM, d").ToUpper() + GetDateSuffix(nextOrderDate);
                TrueOrderDateTxt = trueOrderDate.ToString("MMM d, yyyy");
                LastDayDateTxt = lastDayOrderChange.ToString("MMM d, yyyy");
                NextOrderDate = standingOrder.Data.NextOrderDate;
                // MinDate counts from the current moment, not from the next order date. With 3
                // transit days and 2 restricted ship days it is five days from now, time of day
                // included.
                MinDate = DateTime.Now.AddDays(standingOrder.Data.TransitDays + standingOrder.Data.RestrictedShipDays);
                OneWeekPushDate = nextOrderDate.AddDays(7).ToString("MMMM, d");
                TwoWeeksPushDate = nextOrderDate.AddDays(14).ToString("MMMM, d");
            }
            catch (Exception error)
            {
                Crashes.TrackError(error, new Dictionary<string, string> { { "Filename", "ScheduleViewModel.cs" }, { "Where", "SetDates()" } });
            }
        }

        /// <summary>
        /// Picks the English ordinal suffix from the day of the month. A last digit of 1, 2 or 3
        /// gives "st", "nd" or "rd", except for 11, 12 and 13, which the inequality checks send to
        /// "th". So 1 gives "st", 11 "th", 21 "st", 22 "nd", 23 "rd" and 30 "th". The catch returns
        /// an empty suffix.
        /// </summary>
        private string GetDateSuffix(DateTime date)
        {
            try
            {
                if (date.Day % 10 == 1 && date.Day != 11)
                {
                    return "st";
                }
                else if (date.Day % 10 == 2 && date.Day != 12)
                {
                    return "nd";
                }
                else if (date.Day % 10 == 3 && date.Day != 13)
                {
                    return "rd";
                }
                else
                {
                    return "th";
                }
            }
            catch (Exception error)
            {
                Crashes.TrackError(error, new Dictionary<string, string> { { "Filename", "ScheduleViewModel.cs" }, { "Where", "GetDateSuffix()" } });
                return string.Empty;
            }
        }
        /// <summary>
        /// Only orders that show the cancel option get a picker. iOS gets an in-page picker seeded
        /// with NextOrderDate; other platforms get a dialog seeded with GetDate() and told whether
        /// a date must be chosen. Both are given CloseDatePicker and DateSelected as callbacks and
        /// MinDate as the lower bound. With ShowCancelShipment off, the call goes to
        /// CancelShipment(true) instead, which skips the popup and sends a cancel request with
        /// Autoship set to true.
        /// </summary>
        public void OpenDatePicker(bool MustSelectDate)
        {
            if (ShowCancelShipment)
            {
                if (Device.RuntimePlatform == "iOS")
                {
                    ShowDatePicker = true;
                    schedulePageRef.SetAlertDatePickerData(CloseDatePicker, DateSelected, "date", NextOrderDate, DateTime.Now.ToString(), string.Empty, MinDate);
                }
                else
                {
                    schedulePageRef.ShowDateDialog(CloseDatePicker, DateSelected, "date", GetDate(), DateTime.Now.ToString(), string.Empty, true, MinDate, MustSelectDate);
                }
            }
            else
            {
                CancelShipment(true);
            }
        }

        /// <summary>
        /// Close callback for the picker; it only clears ShowDatePicker.
        /// </summary>
        public void CloseDatePicker(string classID)
        {
            ShowDatePicker = false;
        }

        /// <summary>
        /// Main date change path, used by ExecuteSubmitDate and CheckForPastOrder. It is async
        /// void, so callers cannot await it. The date text is parsed with the current culture and
        /// sent as MM/dd/yyyy, so day 9 of month 3 goes out as "03/09/" followed by the four-digit
        /// year.
        /// </summary>
        private async void DateSelected(string selectedDate, string classID)
        {
            // Both popups are hidden first, even when the guard below then drops the call.
            ShowDatePicker = false;
            ShowAlertPopup = false;
            try
            {
                if (canSubmitDate == true)
                {
                    // Cleared before the first await, so a second call that arrives while this one
                    // waits on the network sees false and does nothing.
                    canSubmitDate = false;
                    // Text that does not parse throws here, after the guard has been taken; the
                    // catch below releases it.
                    DateTime selectedDateTime = DateTime.Parse(selectedDate);
                    string formattedDate = selectedDateTime.ToString("MM/dd/yyyy");
                    if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                    {
                        DependencyService.Get<IProgressService>().ShowProgress("Loading...");
                        string cId = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty);

                        var serviceModule = IocHelper.Resolve<IServiceModule>();
                        ScheduleChangeRequestModel model = new ScheduleChangeRequestModel { Cid = cId, NextOrderDate = formattedDate };
                        var retVal = await serviceModule.ChangeOrderDate(model);

                        if (retVal.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            // On success the change-date options are reset before the reload, so
                            // the page returns to its button state with fresh dates.
                            if (retVal.Status == "Success")
                            {
                                await schedulePageRef.DisplayAlert("", retVal.Data.Message, strings.OK);
                                ExecuteCancelChangeOrder();
                                await GetScheduledDate();
                                canSubmitDate = true;
                            }
                            else
                            {
                                await schedulePageRef.DisplayAlert("", "Sorry, looks like there was a problem. Please try again after sometime.", strings.OK);
                            }
                        }
                        else
                        {
                            await schedulePageRef.DisplayAlert("", retVal.Status, strings.OK);
                        }
                    }
                    else
                    {
                        await schedulePageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                    }
                    DependencyService.Get<IProgressService>().HideProgress();
                    // Also covers the non-success branches. This is the normal way the guard is
                    // released. A thrown exception skips this line and the progress hide, so the
                    // catch releases the guard and hides the progress itself.
                    canSubmitDate = true;
                }

            }
            catch (Exception error)
            {
                canSubmitDate = true;
                DependencyService.Get<IProgressService>().HideProgress();
                await schedulePageRef.DisplayAlert("", "There was a problem: " + error.Message, strings.OK);
                Crashes.TrackError(error, new Dictionary<string, string> { { "Filename", "ScheduleViewModel.cs" }, { "Where", "DateSelected()" } });
            }
        }

        /// <summary>
        /// Runs as async void, so callers continue at once. When the cancel option is shown, the
        /// reasons popup is pushed first and the handler is registered after the push completes;
        /// the push finishes once the popup is on screen, so the handler is in place for the
        /// popup's submit. Otherwise any leftover handler is removed and the order is cancelled at
        /// once, without reasons.
        /// </summary>
        internal async void CancelShipment(bool AutoShip)
        {
            try
            {
                if (ShowCancelShipment)
                {
                    await GetCancellationReasonsAndShowPopUp(this);
                    // The handler answers one message: it ends its subscription before it cancels,
                    // and the popup ends it when it closes, so a later popup's message
                    // (CancelSubscriptionPage's) does not reach it.
                    MessagingCenter.Subscribe<SubmitCancellationReasonsModel>("ReasonsAndComment", "ReasonsAndComment", async (arg) =>
                    {
                        MessagingCenter.Unsubscribe<SubmitCancellationReasonsModel>("ReasonsAndComment", "ReasonsAndComment");
                        await PerformCancelOrder(arg, AutoShip);
                    });
                }
                else
                {
                    MessagingCenter.Unsubscribe<SubmitCancellationReasonsModel>("ReasonsAndComment", "ReasonsAndComment");
                    await PerformCancelOrder(null, AutoShip);
                }
            }
            catch (Exception error)
            {
                await schedulePageRef.DisplayAlert("", "There was a problem: " + error.Message, strings.OK);
                Crashes.TrackError(error, new Dictionary<string, string> { { "Filename", "ScheduleViewModel.cs" }, { "Where", "CancelShipment()" } });
            }
        }

        /// <summary>
        /// Cancels through CancelOrder with the customer ID and the AutoShip flag. Success means
        /// HTTP 200 and Status "Success". Then a non-empty NextProcessedDate goes to
        /// CheckForPastOrder, or else the order is reloaded, and any reasons are submitted before
        /// the server's message is shown.
        /// </summary>
        private async Task PerformCancelOrder(SubmitCancellationReasonsModel reasonsData, bool AutoShip)
        {
            try
            {
                if (DependencyService.Get<INetworkService>().CheckInternetConnection())
                {
                    DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                    var serviceModule = IocHelper.Resolve<IServiceModule>();
                    BusinessObjects.Model.Autoship.AutoShipRequestModel model = new BusinessObjects.Model.Autoship.AutoShipRequestModel
                    {
                        Cid = DependencyService.Get<ISettingsService>().GetValueOrDefault("CustomerID", string.Empty),
                        Autoship = AutoShip
                    };
                    var response = await serviceModule.CancelOrder(model);

                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        if (response.Status == "Success")
                        {
                            // check for past date
                            if (!string.IsNullOrEmpty(response.Data.NextProcessedDate))
                            {
                                // CheckForPastOrder starts the date change without awaiting it.
                                // That request runs alongside the reason submit and alert below,
                                // and it is dropped if canSubmitDate is already false.
                                await CheckForPastOrder(response.Data.NextProcessedDate);
                            }
                            else
                            {
                                await GetScheduledDate();
                            }
                            // Reasons are null when the cancel came without the popup. A failed
                            // reason submit shows its own alert or is only reported, and it does
                            // not stop the success message.
                            if(reasonsData != null)
                            {
                                await SubmitReasons(reasonsData);
                            }
                            await schedulePageRef.DisplayAlert("", response.Data.Message, strings.OK);
                            // The progress indicator is hidden only after the alert is dismissed.
                            DependencyService.Get<IProgressService>().HideProgress();
                        }
                        else
                        {
                            DependencyService.Get<IProgressService>().HideProgress();
                            await schedulePageRef.DisplayAlert("", "Sorry, looks like there was a problem. Please try again after sometime.", strings.OK);
                        }
                    }
                    else
                    {
                        DependencyService.Get<IProgressService>().HideProgress();
                        await schedulePageRef.DisplayAlert("", response.Status, strings.OK);
                    }
                }
                else
                {
                    await schedulePageRef.DisplayAlert("", strings.LostInternet, strings.OK);
                }
            }
            catch (Exception error)
            {
                Crashes.TrackError(error, new Dictionary<string, string> { { "Filename", "ScheduleViewModel.cs" }, { "Where", "PerformCancelOrder()" } });
                DependencyService.Get<IProgressService>().HideProgress();
                await schedulePageRef.DisplayAlert("", "There was a problem", strings.OK);
            }
        }

        /// <summary>
        /// Posts the reasons. A non-200 response shows a generic alert and an exception is only
        /// reported, so the caller carries on either way.
        /// </summary>
        private async Task SubmitReasons(SubmitCancellationReasonsModel reasonsData)
        {
            try
            {
                var serviceModule = IocHelper.Resolve<IServiceModule>();
                var retVal = await serviceModule.SubmitCancellationReasons(reasonsData);
                if (retVal.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await schedulePageRef.DisplayAlert("", "There was a problem", strings.OK);
                }
            }
            catch (Exception error)
            {
                Crashes.TrackError(error, new Dictionary<string, string> { { "Filename", "ScheduleViewModel.cs" }, { "Where", "SubmitReasons()" } });
            }
        }

        /// <summary>
        /// Shows the reasons in the popup, which later sends the "ReasonsAndComment" message, or
        /// reports the failure. The parameter is not used.
        /// </summary>
        private async Task GetCancellationReasonsAndShowPopUp(ScheduleViewModel scheduleViewModel)
        {
            try
            {
                var serviceModule = IocHelper.Resolve<IServiceModule>();
                var retVal = await serviceModule.GetCancellationReasons();
                // A non-200 response shows a generic alert, and no popup is pushed.
                if (retVal.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    await schedulePageRef.DisplayAlert("", "There was a problem", strings.OK);
                }
                else
                {
                    // The popup is built from the whole reasons response.
                    var reasonsPopUp = new Views.CancellationPopUp.CancellationReasonPopUp(retVal);
                    reasonsPopUp.Disappearing += (sender, e) => MessagingCenter.Unsubscribe<SubmitCancellationReasonsModel>("ReasonsAndComment", "ReasonsAndComment");
                    await navigationRef.PushModalAsync(reasonsPopUp);
                }
            }
            catch (Exception error)
            {
                Crashes.TrackError(error, new Dictionary<string, string> { { "Filename", "ScheduleViewModel.cs" }, { "Where", "GetCancellationReasons()" } });
            }
        }

        /// <summary>
        /// Has no await of its own, so it completes as soon as DateSelected reaches its first
        /// await. An empty date does nothing; the caller has already checked for that.
        /// </summary>
        private async Task CheckForPastOrder(string PastOrder)
        {
            if (!string.IsNullOrEmpty(PastOrder))
            {
                DateSelected(PastOrder, string.Empty);
            }
        }

        /// <summary>
        /// The command parameter is used as the tracking URL text. iOS opens it through
        /// ISafariVCService and other platforms through Device.OpenUri. A null parameter throws on
        /// ToString, and elsewhere text that is not an absolute URI throws in the Uri constructor.
        /// </summary>
        private void TrackingNumberClicked(object obj)
        {
            if (Device.RuntimePlatform == "iOS")
            {
                DependencyService.Get<ISafariVCService>().ShowSafariPage(obj.ToString());
            }
            else
            {
                Device.OpenUri(new Uri(obj.ToString()));
            }
        }
        #endregion

        #region NewFunctions TO Update popup dates
        /// <summary>
        /// Start value for the date dialog. On iOS it is tomorrow as MM/dd/yyyy; elsewhere it is
        /// the parsed NextOrderDate as day-first "dd/MM/yyyy hh:mm tt" with a 12-hour time. The
        /// branches differ in day and month order, and only the second includes a time. An
        /// unparsable NextOrderDate throws to the caller, as there is no catch here.
        /// </summary>
        public string GetDate()
        {
            if (Device.RuntimePlatform == "iOS")
            {
                DateTime value = DateTime.Now;
                value = value.AddDays(1);
                return value.ToString("MM/dd/yyyy");
            }
            DateTime nextOrderDate = DateTime.Parse(NextOrderDate);
            return nextOrderDate.ToString("dd/MM/yyyy hh:mm tt");
        }
        #endregion
    }
}
