/*
 * Handles a snooze broadcast. It schedules the same message and title for AlarmReceiver again, ten
 * minutes later, under a new notification ID. It then cancels the notification whose ID came in
 * the intent.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Evlefen
{
    [BroadcastReceiver]
    class SnoozeReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            Intent repeatingIntent = new Intent(context, typeof(AlarmReceiver));
            string message = intent.GetStringExtra("message");
            string title = intent.GetStringExtra("title");
            // Defaults to 0 when the intent has no Id extra.
            int snoozedNotifyID = intent.GetIntExtra("Id", 0);
            // A fresh ID gives the new PendingIntent its own request code and lets the later
            // notification be snoozed again by its own ID.
            int nextNotifyID = NotificationID.GetID();
            repeatingIntent.PutExtra("message", message);
            repeatingIntent.PutExtra("title", title);
            repeatingIntent.PutExtra("Id", nextNotifyID);
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, nextNotifyID, repeatingIntent, PendingIntentFlags.UpdateCurrent);
            AlarmManager alarmManager = (AlarmManager)context.GetSystemService("alarm");
            // The delay is counted on the time-since-boot clock, so it does not depend on the wall
            // clock.
            alarmManager.Set(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + 600000, pendingIntent);  //10 Minute
            Toast.MakeText(context, "You will be reminded again in 10 Minutes", ToastLength.Long).Show();
            var notificationManager =
            context.GetSystemService(Context.NotificationService).JavaCast<NotificationManager>();
            // Removes the notification the snooze came from, using the ID from the incoming extra.
            notificationManager.Cancel(snoozedNotifyID);
        }
    }
}
