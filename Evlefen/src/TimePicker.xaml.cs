/*
 * Wraps a date/time entry control with cancel and save buttons and passes the user's choices to
 * callbacks from the caller. SetData stores the callbacks that the buttons invoke and configures
 * the entry. ShowDateDialog configures the entry and subscribes the callbacks to the entry's own
 * selection and cancel events. Both methods parse the display date per platform, and both report
 * exceptions to App Center Crashes without rethrowing.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimePicker : ContentView
    {
        /// <summary>
        /// Assigned by SetData and invoked by the save button with the entry's date as text plus
        /// its class ID.
        /// </summary>
        Action<String, String> AlertOkAction;
        Action<string> AlertCancelAction;
        /// <summary>
        /// The last wrapper is kept so the next ShowDateDialog call can unsubscribe it before
        /// adding a new one.
        /// </summary>
        Action<string, string> dateSelectedHandler;
        Action<string, string> cancelHandler;

        public TimePicker()
        {
            InitializeComponent();

            cancelBtn.Text="Cancel";
            saveBtn.Text="Set Reminder";

            cancelBtn.Clicked += (sender, e) =>
            {
                // The null check lets the buttons be pressed before SetData runs without throwing.
                if (AlertCancelAction != null)
                {
                    AlertCancelAction(dateEntry.ClassID);
                }
            };

            saveBtn.Clicked += (sender, e) =>
            {
                if (AlertOkAction != null)
                {
                    AlertOkAction(dateEntry.HasDate.ToString(), dateEntry.ClassID);
                }

            };
        }

        public void SetData(Action<string> cancelAction, Action<string, string> okAction, string mode, string displayDate, string maxDate, string classID, DateTime MinDate)
        {
            try
            {
                AlertCancelAction = cancelAction;
                AlertOkAction = okAction;
                dateEntry.Mode = mode;

                if (Device.RuntimePlatform == "iOS")
                {
                    // DateTime.Parse uses the current culture and accepts any format that culture
                    // recognizes.
                    dateEntry.HasDate = DateTime.Parse(displayDate);
                }
                else
                {
                    // The result of Config.FormatDate must exactly match a string such as
                    // "25/12/2023 09:30 PM". If it doesn't, the FormatException skips MinimumDate
                    // and ClassID, but the callbacks are already stored.
                    dateEntry.HasDate = DateTime.ParseExact(Config.FormatDate(displayDate), "dd/MM/yyyy hh:mm tt", System.Globalization.CultureInfo.InvariantCulture);
                }
              
                dateEntry.MinimumDate = MinDate;
                dateEntry.ClassID = classID;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> { { "Filename", "TimePicker.cs" }, { "Where", "SetData()" } });
            }
        }


        public void ShowDateDialog(Action<string> cancelAction,
                                    Action<String, String> DateSelectedAction,
                                    string mode,
                                    string displayDate,
                                    string maxDate,
                                    string classID,
                                    bool show,
                                    DateTime MinDate,
                                    bool MustSelectDate
                                  )
        {
            try
            {
                dateEntry.Mode = mode;

                if (Device.RuntimePlatform == "iOS")
                {
                    dateEntry.HasDate = DateTime.Parse(displayDate);
                }
                else
                {
                    // Unlike SetData, this passes displayDate to ParseExact directly, so the
                    // caller must supply it in this format.
                    dateEntry.HasDate = DateTime.ParseExact(displayDate, "dd/MM/yyyy hh:mm tt", System.Globalization.CultureInfo.InvariantCulture);
                }

                dateEntry.MustSelectDate = MustSelectDate;

                dateEntry.Show = show;
                dateEntry.ClassID = classID;
                dateEntry.MinimumDate = MinDate;

                if (DateSelectedAction != null)
                {
                    // Removing before adding leaves only the newest wrapper subscribed. On the
                    // first call the stored handler is null and nothing is removed.
                    dateEntry.DateSelectedAction -= dateSelectedHandler;
                    dateSelectedHandler = (arg1, arg2) =>
                    {
                        DateSelectedAction(arg1, arg2);
                    };
                    dateEntry.DateSelectedAction += dateSelectedHandler;
                }

                if (cancelAction != null)
                {
                    dateEntry.CancelAction -= cancelHandler;
                    cancelHandler = (arg1, arg2) =>
                    {
                        // The entry's cancel event carries two strings, and only the first is
                        // forwarded.
                        cancelAction(arg1);
                    };
                    dateEntry.CancelAction += cancelHandler;
                }
            }
            catch (Exception ex)
            {
                // The error is tagged with the file and method names and swallowed, so the caller
                // gets no sign that setup failed.
                Crashes.TrackError(ex, new Dictionary<string, string> { { "Filename", "TimePicker.cs" }, { "Where", "ShowDateDialog()" } });

            }


        }

    }
}
