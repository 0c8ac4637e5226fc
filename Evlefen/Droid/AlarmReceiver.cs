/*
 * Reads the reminder's message, title and Id from the intent and posts a notification under that
 * Id, so a later alarm with the same Id replaces the earlier notification.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;

namespace Evlefen
{
	/// A reminder that is due: posts its notification, with a Snooze action that hands the same extras to SnoozeReceiver
	[BroadcastReceiver]
	class AlarmReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			string message = intent.GetStringExtra("message");
			string title = intent.GetStringExtra("title");
			// An intent without an Id gives 0, so all such reminders share notification id 0 and
			// snooze request code 0.
			int notifyID = intent.GetIntExtra("Id", 0);

			Intent snoozeIntent = new Intent(context, typeof(SnoozeReceiver));
			snoozeIntent.PutExtra("message", message);
			snoozeIntent.PutExtra("title", title);
			snoozeIntent.PutExtra("Id", notifyID);
			// The Id is also the request code and UpdateCurrent is set, so each reminder keeps its
			// own pending snooze intent, and that intent's extras are refreshed on every alarm.
			PendingIntent snooze = PendingIntent.GetBroadcast(context, notifyID, snoozeIntent, PendingIntentFlags.UpdateCurrent);

			Notification notification = new NotificationCompat.Builder(context)
				.SetSmallIcon(Resource.Drawable.Icon)
				.SetContentTitle(title)
				.SetContentText(message)
				.AddAction(Resource.Drawable.repeat, "Snooze", snooze)
				.Build();
			var notificationManager = context.GetSystemService(Context.NotificationService).JavaCast<NotificationManager>();
			notificationManager.Notify(notifyID, notification);
		}
	}
}
