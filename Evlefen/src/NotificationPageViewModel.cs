/*
 * Drives the reminder settings screen for up to four daily dose slots: morning, noon, afternoon
 * and night, keyed in code as AM, Noon, PM and anything else. GetPacksData fetches the customer's
 * pack information and, through SetPackData, reveals only the slots the pack contains, filling in
 * any reminder time already saved in settings. A time picked in the platform picker reaches
 * DateSelected, which updates the slot's label and buttons, saves the time under the slot's
 * settings key and schedules a local notification. The four settings keys are the shared state:
 * SetMasterSwitchTogglePosition reads them and turns the master switch on when any slot holds a
 * time.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Plugin.StoreReview;
using Evlefen.BusinessObjects;
using Evlefen.BusinessObjects.Model;
using Evlefen.DependencyInjection;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evlefen
{
    public class NotificationPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Page this model drives directly for switch positions, picker dialogs and alerts; the
        /// constructor sets it once.
        /// </summary>
        public NotificationPage notificationPageRef;
        private bool _ShowNoPackLabel;
        /// <summary>
        /// Stays true unless SetPackData finds a pack in which all four slots are false.
        /// </summary>
        private bool _ShowReminderText = true;
        private string _NoPackText = strings.NoPacksAvailable;
        /// <summary>
        /// Each slot starts with its set button shown; SetPackVisibilityAndDetails and DateSelected
        /// hide it and show the matching edit button once the slot has a time.
        /// </summary>
        private bool _IsAmSetBtnVisible = true;
        private bool _IsPmSetBtnVisible = true;
        private bool _IsNoonSetBtnVisible = true;
        private bool _IsBedtimeSetBtnVisible = true;
        /// <summary>
        /// Slot rows stay hidden until the fetched pack information lists that slot.
        /// </summary>
        private bool _IsAMPackVisible;
        private bool _IsNoonPackVisible ;
        private bool _IsPMPackVisible;
        private bool _IsNightPackVisible;
        /// <summary>
        /// Time labels hold the 12-hour text shown for each slot, such as 02:30 PM.
        /// </summary>
        private string _AMTimeLbl;
        private string _NoonTimeLbl;
        private string _PMTimeLbl;
        private string _NightTimeLbl;
        private bool _IsAMEditBtnVisible;
        private bool _IsPMEditBtnVisible ;
        private bool _IsNoonEditBtnVisible;
        private bool _IsNightEditBtnVisible ;

        /// <summary>
        /// Derived state: SetMasterSwitchTogglePosition sets it from the four saved times, not from
        /// the user's toggle.
        /// </summary>
        private bool _MasterSwtIsToggled;
        private Command _MasterSwtToggledCommand;

        public bool ShowNoPackLabel
        {
            get => _ShowNoPackLabel;
            set
            {
                SetProperty(ref this._ShowNoPackLabel, value, "ShowNoPackLabel");

            }
        }

        public bool ShowReminderText
        {
            get => _ShowReminderText;
            set
            {
                SetProperty(ref this._ShowReminderText, value, "ShowReminderText");
            }
        }

        public string NoPackText
        {
            get => _NoPackText;
            set
            {
                SetProperty(ref this._NoPackText, value, "NoPackText");

            }
        }

        public bool IsAMPackVisible
        {
            get => _IsAMPackVisible;
            set
            {
                SetProperty(ref this._IsAMPackVisible, value, "IsAMPackVisible");

            }
        }

        public bool IsNoonPackVisible
        {
            get => _IsNoonPackVisible;
            set
            {
                SetProperty(ref this._IsNoonPackVisible, value, "IsNoonPackVisible");

            }
        }

        public bool IsPMPackVisible
        {
            get => _IsPMPackVisible;
            set
            {
                SetProperty(ref this._IsPMPackVisible, value, "IsPMPackVisible");

            }
        }

        public bool IsNightPackVisible
        {
            get => _IsNightPackVisible;
            set
            {
                SetProperty(ref this._IsNightPackVisible, value, "IsNightPackVisible");

            }
        }

        public string AMTimeLbl
        {
            get => _AMTimeLbl;
            set
            {
                SetProperty(ref this._AMTimeLbl, value, "AMTimeLbl");

            }
        }

        public string NoonTimeLbl
        {
            get => _NoonTimeLbl;
            set
            {
                SetProperty(ref this._NoonTimeLbl, value, "NoonTimeLbl");

            }
        }

        public string PMTimeLbl
        {
            get => _PMTimeLbl;
            set
            {
                SetProperty(ref this._PMTimeLbl, value, "PMTimeLbl");

            }
        }

        public string NightTimeLbl
        {
            get => _NightTimeLbl;
            set
            {
                SetProperty(ref this._NightTimeLbl, value, "NightTimeLbl");

            }
        }

        public bool IsAMEditBtnVisible
        {
            get => _IsAMEditBtnVisible;
            set
            {
                SetProperty(ref this._IsAMEditBtnVisible, value, "IsAMEditBtnVisible");

            }
        }

        public bool IsNoonEditBtnVisible
        {
            get => _IsNoonEditBtnVisible;
            set
            {
                SetProperty(ref this._IsNoonEditBtnVisible, value, "IsNoonEditBtnVisible");

            }
        }

        public bool IsPMEditBtnVisible
        {
            get => _IsPMEditBtnVisible;
            set
            {
                SetProperty(ref this._IsPMEditBtnVisible, value, "IsPMEditBtnVisible");

            }
        }

        public bool IsNightEditBtnVisible
        {
            get => _IsNightEditBtnVisible;
            set
            {
                SetProperty(ref this._IsNightEditBtnVisible, value, "IsNightEditBtnVisible");

            }
        }

        public bool IsAmSetBtnVisible
        {
            get => _IsAmSetBtnVisible;
            set
            {
                SetProperty(ref this._IsAmSetBtnVisible, value, "IsAmSetBtnVisible");

            }
        }


        public bool IsNoonSetBtnVisible
        {
            get => _IsNoonSetBtnVisible;
            set
            {
                SetProperty(ref this._IsNoonSetBtnVisible, value, "IsNoonSetBtnVisible");

            }
        }

        

        public bool IsPmSetBtnVisible
        {
            get => _IsPmSetBtnVisible;
            set
            {
                SetProperty(ref this._IsPmSetBtnVisible, value, "IsPmSetBtnVisible");

            }
        }

        public bool IsBedtimeSetBtnVisible
        {
            get => _IsBedtimeSetBtnVisible;
            set
            {
                SetProperty(ref this._IsBedtimeSetBtnVisible, value, "IsBedtimeSetBtnVisible");

            }
        }
        public bool MasterSwtIsToggled
        {
            get => _MasterSwtIsToggled;
            set
            {
                SetProperty(ref this._MasterSwtIsToggled, value, "MasterSwtIsToggled");

            }
        }

        /// <summary>
        /// Created on first read and reused afterwards, so bindings always get the same Command
        /// instance.
        /// </summary>
        public Command MasterSwtToggled => _MasterSwtToggledCommand ?? (_MasterSwtToggledCommand = new Command(ExecuteMasterSwitchToggled));

        public NotificationPageViewModel(INavigation navigation, NotificationPage notificationPage)
        {
            this.notificationPageRef = notificationPage;
            this.navigationRef = navigation;
            // Back navigation is handed to the page's own ExecuteBack rather than handled in this
            // model.
            ClickBack = new Command(async () => await notificationPage.ExecuteBack());

        }

        /// <summary>
        /// Shows each slot the pack contains and, where a reminder time is already saved for it,
        /// turns the slot's switch on, writes the time into its label and swaps the set button for
        /// the edit button. Slots are handled in the order AM, Noon, PM, night inside one try, so a
        /// saved value that DateTime.Parse rejects is reported and the slots after it are left
        /// untouched.
        /// </summary>
        private void SetPackVisibilityAndDetails(PackInformation packInfo)
        {
            try
            {
                // An empty default means no reminder is saved for the slot; ScheduleNotifications
                // writes these same four keys.
                String RememberAMTime
                    = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("SelectedAMTime", string.Empty)!;

                String RememberNoonTime
                    = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("SelectedNoonTime", string.Empty)!;

                String RememberPMTime
                    = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("SelectedPMTime", string.Empty)!;

                String RememberNightTime
                    = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("SelectedNightTime", string.Empty)!;

                // Runs before the slots are processed, so the master switch reflects the saved
                // times even if a parse below throws.
                SetMasterSwitchTogglePosition();
                if (packInfo.Am == true)
                {
                    IsAMPackVisible = true;
                    if (!string.IsNullOrEmpty(RememberAMTime))
                    {
                        notificationPageRef.AMSwtPosition(true);
                        // A saved value read as 14:05 formats as 02:05 PM; this format has no
                        // leading space, unlike the one in DateSelected.
                        var time = String.Format("{0:hh:mm tt}", DateTime.Parse(RememberAMTime));
                        AMTimeLbl = time;
                        IsAMEditBtnVisible = true;
                        IsAmSetBtnVisible = false;
                    }
                }
                if (packInfo.Noon == true)
                {
                    IsNoonPackVisible = true;

                    if (!string.IsNullOrEmpty(RememberNoonTime))
                    {
                        notificationPageRef.NoonSwtPosition(true);
                        var time = String.Format("{0:hh:mm tt}", DateTime.Parse(RememberNoonTime));

                        NoonTimeLbl = time;
                        IsNoonEditBtnVisible = true;
                        IsNoonSetBtnVisible = false;
                    }
                }
                if (packInfo.Pm == true)
                {
                    IsPMPackVisible = true;
                    if (!string.IsNullOrEmpty(RememberPMTime))
                    {
                        notificationPageRef.PMSwtPosition(true);
                        var time = String.Format("{0:hh:mm tt}", DateTime.Parse(RememberPMTime));

                        PMTimeLbl = time;
                        IsPMEditBtnVisible = true;
                        IsPmSetBtnVisible = false;
                    }
                }
                if (packInfo.Night == true)
                {
                    IsNightPackVisible = true;
                    if (!string.IsNullOrEmpty(RememberNightTime))
                    {
                        notificationPageRef.NightSwtPosition(true);
                        var time = String.Format("{0:hh:mm tt}", DateTime.Parse(RememberNightTime));

                        NightTimeLbl = time;
                        IsNightEditBtnVisible = true;
                        IsBedtimeSetBtnVisible = false;
                    }
                }
            }
            catch(Exception ex)
            {
                // The error is reported to App Center Crashes and swallowed, so the screen stays
                // up with whichever slots were set before the failure.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                        { "Filename", "NotificationPageViewModel.cs" },
                        { "Where", "setPackVisibilityAndDetails()" }
                    });
            }

        }

        /// <summary>
        /// The switch is off only when all four saved times are empty and on when at least one is
        /// set; for example, only SelectedPMTime set gives true.
        /// </summary>
        private void SetMasterSwitchTogglePosition()
        {
            var RememberAMTime
                = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("SelectedAMTime", string.Empty)!;

            var RememberNoonTime
                = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("SelectedNoonTime", string.Empty)!;

            var RememberPMTime
                = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("SelectedPMTime", string.Empty)!;

            var RememberNightTime
                = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("SelectedNightTime", string.Empty)!;

            if(string.IsNullOrEmpty(RememberAMTime) && string.IsNullOrEmpty(RememberNoonTime)
                && string.IsNullOrEmpty(RememberPMTime) && string.IsNullOrEmpty(RememberNightTime))
            {
                MasterSwtIsToggled = false;
                return;
            }
            MasterSwtIsToggled = true;
        }
        /// <summary>
        /// Opens a time picker for one slot. The slot name travels as classID into both callbacks:
        /// DateSelected on a pick and CloseDatePicker on a cancel. The picker starts from GetDate's
        /// text and the current time.
        /// </summary>
        public void ExecuteDatePicker(string classID)
        {

            // iOS uses the page's inline picker, shown through ShowDatePicker; other platforms use
            // a dialog whose closing is reported through MessagingCenter.
            if (Device.RuntimePlatform == "iOS")
            {
                ShowDatePicker = true;
                this.notificationPageRef.SetAlertDatePickerData(CloseDatePicker, DateSelected, "time", GetDate(), DateTime.Now.ToString(),
                    classID, DateTime.Now);
            }
            else
            {

                this.notificationPageRef.ShowDateDialog(CloseDatePicker, DateSelected, "time", GetDate(), DateTime.Now.ToString(),
                    classID, true, DateTime.Now, false);
                // The earlier subscription is dropped first, so a closed picker runs
                // CloseDatePicker once.
                MessagingCenter.Unsubscribe<string, string>("DatePicker", "PickerClosed");
                MessagingCenter.Subscribe<string, string>("DatePicker", "PickerClosed", (sender, args) => { CloseDatePicker(args); });

            }
        }
        /// <summary>
        /// Fetches pack information for the stored customer ID and applies it to the slots. Without
        /// a connection it only shows the lost-internet alert; a non-OK status shows the server's
        /// Status text and leaves the slots as they were.
        /// </summary>
        internal async Task GetPacksData()
        {
            if (DependencyService.Get<INetworkService>().CheckInternetConnection())
            {
                DependencyService.Get<IProgressService>().ShowProgress("Loading...");

                string customerId = DependencyService.Get<ISettingsService>().GetValueOrDefault<string>("CustomerID", string.Empty)!;
                LandingPageModel landingPageModel = await IocHelper.Resolve<IServiceModule>().GetPillInformation(customerId);
                if (landingPageModel.StatusCode == System.Net.HttpStatusCode.OK) {

                    // The progress indicator is hidden on this branch and on the error branch, in
                    // each case before the next UI step.
                    DependencyService.Get<IProgressService>().HideProgress();

                    SetPackData(landingPageModel);

                    // Records in settings that pack data has loaded; this is set only after a
                    // successful fetch.
                    DependencyService.Get<ISettingsService>().AddOrUpdateValue("DataLoaded", true);
                    DependencyService.Get<ISettingsService>().Save();

                    
                } else {

                    DependencyService.Get<IProgressService>().HideProgress();
                    await notificationPageRef.DisplayAlert("", landingPageModel.Status, strings.OK);

                }
            }
            else
            {
                await notificationPageRef.DisplayAlert("", strings.LostInternet, strings.OK);

            }
        }

        /// <summary>
        /// Chooses between three outcomes. No pack information shows the no-pack label. A pack with
        /// all four slots false also hides the reminder text. Any other pack fills in the slots.
        /// </summary>
        private void SetPackData(LandingPageModel landingPageModel)
        {
            if (landingPageModel.Data.PackInformation == null)
            {
                ShowNoPackLabel = true;
                return;
            }
            if (landingPageModel.Data.PackInformation.Am == false && landingPageModel.Data.PackInformation.Noon == false
            && landingPageModel.Data.PackInformation.Pm == false && landingPageModel.Data.PackInformation.Night == false)
            {
                ShowReminderText = false;
                ShowNoPackLabel = true;
                return;
            }

            SetPackVisibilityAndDetails(landingPageModel.Data.PackInformation);
        }
        /// <summary>
        /// Picker cancelled: turns the slot's switch back off. Any classID other than AM, Noon or
        /// PM is treated as the night slot.
        /// </summary>
        public void CloseDatePicker(string classID)
        {
            ShowDatePicker = false;
            if (classID.Equals("AM"))
            {
                this.notificationPageRef.AMSwtPosition(false);
            }
            else if (classID.Equals("Noon"))
            {
                this.notificationPageRef.NoonSwtPosition(false);

            }
            else if (classID.Equals("PM"))
            {
                this.notificationPageRef.PMSwtPosition(false);

            }
            else
            {
                this.notificationPageRef.NightSwtPosition(false);

            }

        }


        /// <summary>
        /// An async void callback from the picker: nothing awaits it, so every error has to be
        /// caught here.
        /// </summary>
        async void DateSelected(string selectedDate, string classID)
        {
            try
            {
                this.ShowDatePicker = false;
                // The format string has a leading space, so a pick of 14:05 gives a label that
                // starts with a space, ' 02:05 PM'.
                var time = String.Format("{0: hh:mm tt}", DateTime.Parse(selectedDate));

                // In each branch the label and buttons change before scheduling, so they already
                // show the new time if ScheduleNotifications throws.
                if (classID.Equals("AM"))
                {
                    AMTimeLbl = time;
                    IsAMEditBtnVisible = true;
                    IsAmSetBtnVisible = false;
                    await ScheduleNotifications(classID, selectedDate);
                }
                else if (classID.Equals("Noon"))
                {
                    NoonTimeLbl = time;
                    IsNoonEditBtnVisible = true;
                    IsNoonSetBtnVisible = false;
                    await ScheduleNotifications(classID, selectedDate);
                }
                else if (classID.Equals("PM"))
                {
                    PMTimeLbl = time;
                    IsPMEditBtnVisible = true;
                    IsPmSetBtnVisible = false;
                    await ScheduleNotifications(classID, selectedDate);
                }
                else
                {
                    NightTimeLbl = time;
                    IsNightEditBtnVisible = true;
                    IsBedtimeSetBtnVisible = false;
                    await ScheduleNotifications(classID, selectedDate);
                }
                // Runs after ScheduleNotifications has saved the new time, so the master switch
                // turns on.
                SetMasterSwitchTogglePosition();
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                        { "Filename", "NotificationPageViewModel.cs" },
                        { "Where", "DateSelected()" }
                    });
                Console.WriteLine("Exception in DateSelected : " + ex.Message);
            }
        }


        /// <summary>
        /// Saves the picked text unchanged under the slot's key, commits the settings, then
        /// schedules the notification through ILocalNotifications. Because the text is stored as
        /// given, it has to stay parseable by DateTime.Parse, since SetPackVisibilityAndDetails
        /// reads it back on the next load. A type other than AM, Noon or PM is stored as the night
        /// time.
        /// </summary>
        public async Task ScheduleNotifications(String type, String selectedDate)
        {
            if (type.Equals("AM"))
            {
                DependencyService.Get<ISettingsService>().AddOrUpdateValue("SelectedAMTime", selectedDate);
            }
            else if (type.Equals("Noon"))
            {
                DependencyService.Get<ISettingsService>().AddOrUpdateValue("SelectedNoonTime", selectedDate);

            }
            else if (type.Equals("PM"))
            {
                DependencyService.Get<ISettingsService>().AddOrUpdateValue("SelectedPMTime", selectedDate);
            }
            else
            {
                DependencyService.Get<ISettingsService>().AddOrUpdateValue("SelectedNightTime", selectedDate);
            }

            // Save runs before scheduling, so the time stays stored even if scheduling fails.
            DependencyService.Get<ISettingsService>().Save();

            await DependencyService.Get<ILocalNotifications>().ScheduleNotification(type, selectedDate);
            
            
        }

        /// <summary>
        /// Removes one slot's notification, then recomputes the master switch from the four saved
        /// times.
        /// </summary>
        internal void RemoveNotifications(string type)
        {
            DependencyService.Get<ILocalNotifications>().RemoveNotification(type);
            SetMasterSwitchTogglePosition();
        }
        /// <summary>
        /// Returns the picker's starting value as text. On iOS this is the culture's default
        /// DateTime format; elsewhere it is a fixed day-first pattern with a 12-hour clock and an
        /// AM/PM marker. Any exception falls back to the default format.
        /// </summary>
        public String GetDate()
        {
            try
            {
                if (Device.RuntimePlatform == "iOS")
                {
                    return DateTime.Now.ToString();

                }
                else
                {
                    return DateTime.Now.ToString("dd/MM/yyyy hh:mm tt");

                }

            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                        { "Filename", "NotificationPageViewModel.cs" },
                        { "Where", "GetDate()" }
                    });
                Console.WriteLine("Exception in GetDate() : " + ex.Message);
                return DateTime.Now.ToString();

            }

        }
        private void ExecuteMasterSwitchToggled(object obj)
        {
            // The command parameter has to be a ToggledEventArgs; any other type makes this cast
            // throw.
            var args = (ToggledEventArgs)obj;
        }
    }
}
