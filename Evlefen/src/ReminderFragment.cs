/*
 * A form for a reminder text, a date and a time, with picker dialogs that fill the two date and
 * time fields. Add schedules a one-shot broadcast to AlarmReceiver through AlarmManager, carrying
 * the message, a title and a fresh notification ID. The text fields are the only place the chosen
 * date and time are kept, and they are parsed back with DateTime.Parse, so the formats written
 * into them must parse again in the current culture.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using Java.Util;
using Evlefen.Lib;
using Evlefen.ORM;
using Evlefen.ORM.Models;
using SQLite;

namespace Evlefen
{
    public class ReminderFragment : Android.App.Fragment
    {

        EditText txtDate;
        EditText txtTime;
        EditText txtReminder;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Reminder, container, false);
            txtReminder = view.FindViewById<EditText>(Resource.Id.txtReminder);

            txtDate = view.FindViewById<EditText>(Resource.Id.txtDate);
            // Starts at today in long date form, which TxtDate_Click and BtnAdd_Click parse back.
            txtDate.Text = DateTime.Now.ToLongDateString();
            txtDate.Click += TxtDate_Click;
            txtTime = view.FindViewById<EditText>(Resource.Id.txtTime);
            txtTime.Text = DateTime.Now.ToShortTimeString();
            txtTime.Click += TxtTime_Click;

            var btnAdd = view.FindViewById<Button>(Resource.Id.btnAdd);
            btnAdd.Click += BtnAdd_Click;
            return view;

        }

        private void TxtTime_Click(object sender, EventArgs e)
        {
            // Seeds the picker with the time currently shown, in 12-hour mode because the last
            // argument is false.
            var t = DateTime.Parse(txtTime.Text);
            var timePickerDialog = new TimePickerDialog(this.Activity, TimePickerDialog.ThemeHoloLight, TimePickerCallback, t.Hour, t.Minute, false);
            timePickerDialog.Show();
        }

        private void TxtDate_Click(object sender, EventArgs e)
        {

            var defaultDate = DateTime.Parse(txtDate.Text);
            // Android months start at zero, so March (3) is passed as 2.
            var datePickerDialog = new DatePickerDialog(this.Activity, OnDateSet, defaultDate.Year, defaultDate.Month - 1, defaultDate.Day);
            // Dates before now cannot be picked.
            datePickerDialog.DatePicker.MinDate = Java.Lang.JavaSystem.CurrentTimeMillis();
            datePickerDialog.Show();
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // The same ID is the PendingIntent request code and the Id extra, so each reminder
            // gets its own PendingIntent instead of replacing an earlier one under UpdateCurrent.
            int notifyID = NotificationID.GetID();
            Intent intent = new Intent(Application.Context, typeof(AlarmReceiver));
            intent.PutExtra("message", "It is time to " + txtReminder.Text);
            intent.PutExtra("title", "Persona Reminder");
            intent.PutExtra("Id", notifyID);
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Application.Context, notifyID, intent, PendingIntentFlags.UpdateCurrent);
            AlarmManager alarmManager = (AlarmManager)Application.Context.GetSystemService("alarm");

            var d = DateTime.Parse(txtDate.Text);
            var t = DateTime.Parse(txtTime.Text);
            // Takes the day from one field and the hour and minute from the other, with seconds
            // set to 0.
            DateTime scheduleTime = new DateTime(d.Year,d.Month,d.Day, t.Hour, t.Minute, 0);
            DateTime currentTime = DateTime.Now;
            TimeSpan untilDue = scheduleTime.Subtract(currentTime);
            // The alarm is based on time since boot, so the delay is added to the current elapsed
            // time; the cast cuts the seconds before the multiply, e.g. 90.7 s becomes 90000 ms.
            alarmManager.Set(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + (long)untilDue.TotalSeconds * 1000, pendingIntent);
        }
        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            txtDate.Text = e.Date.ToLongDateString();
        }
        private void TimePickerCallback(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            txtTime.Text = GetTime(e.HourOfDay, e.Minute);
        }

        string GetTime(int hr, int min)
        {
            // The date part is a placeholder; only hour and minute are formatted, e.g. 14 and 5
            // give 2:05 followed by the culture's PM designator.
            var dt = new DateTime(1, 1, 1, hr, min, 0);
            return dt.ToString("h:mm tt");
        }
    }
}
