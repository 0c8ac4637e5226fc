// Stand-in for Android's system services: PendingIntent (Send delivers its broadcast), AlarmManager and
// NotificationManager (they keep the armed alarms and the posted notifications), AppWidgetManager and
// AppWidgetProvider (the home screen keeps each widget's RemoteViews), and the support library's
// ActivityCompat, ContextCompat (the permissions the user granted) and NotificationCompat.Builder.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Android.App
{
	public enum PendingIntentFlags { UpdateCurrent = 134217728 }

	public sealed class PendingIntent : Java.Lang.Object
	{
		internal readonly Intent Intent;
		PendingIntent(Intent intent) { Intent = intent; }

		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);

		public void Send() => Device.Broadcast(Intent);
	}

	public enum AlarmType { ElapsedRealtime = 3 }

	public class AlarmManager : Java.Lang.Object
	{
		internal readonly List<(long at, PendingIntent operation)> Armed = new List<(long, PendingIntent)>();

		public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Armed.Add((triggerAtMillis, operation));

		// The OS's side: the earliest armed alarm goes off.
		internal bool FireNext()
		{
			if (Armed.Count == 0)
				return false;
			var next = Armed.OrderBy(a => a.at).First();
			Armed.Remove(next);
			next.operation.Send();
			return true;
		}
	}

	public class Notification : Java.Lang.Object
	{
		internal string Title, Text;
		internal readonly List<(string title, PendingIntent intent)> Actions = new List<(string, PendingIntent)>();
	}

	public class NotificationManager : Java.Lang.Object
	{
		internal readonly SortedDictionary<int, Notification> Posted = new SortedDictionary<int, Notification>();

		public void Notify(int id, Notification notification) => Posted[id] = notification;
		public void Cancel(int id) => Posted.Remove(id);
	}
}

namespace Android.Appwidget
{
	public class AppWidgetManager : Java.Lang.Object
	{
		public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
		public const string ExtraAppwidgetIds = "appWidgetIds";

		// Each widget on the home screen: its provider's Java name and what it shows.
		internal readonly SortedDictionary<int, (string provider, RemoteViews views)> Placed = new SortedDictionary<int, (string, RemoteViews)>();

		public static AppWidgetManager GetInstance(Context context) => Device.Widgets;

		public int[] GetAppWidgetIds(ComponentName provider) =>
			Placed.Where(w => w.Value.provider == provider.ClassName).Select(w => w.Key).ToArray();

		// Tells collection views (a ListView in a widget) to reload; these widgets have none.
		public void NotifyAppWidgetViewDataChanged(int[] appWidgetIds, int viewId) { }

		// Replaces what every widget of the provider shows.
		public void UpdateAppWidget(ComponentName provider, RemoteViews views)
		{
			foreach (var id in GetAppWidgetIds(provider))
				Placed[id] = (provider.ClassName, views);
		}

		// Merges the changes into what the widgets show.
		public void PartiallyUpdateAppWidget(int[] appWidgetIds, RemoteViews views)
		{
			foreach (var id in appWidgetIds)
			{
				foreach (var text in views.Texts)
					Placed[id].views.Texts[text.Key] = text.Value;
				foreach (var click in views.Clicks)
					Placed[id].views.Clicks[click.Key] = click.Value;
			}
		}

		// The user puts a widget of the provider on the home screen; the system asks it for its views.
		internal void Place(System.Type provider)
		{
			int id = Placed.Count + 1;
			Placed[id] = (Java.Lang.Class.JavaName(provider), new RemoteViews(Device.Package, 0));
			Device.Broadcast(new Intent(Device.AppContext, provider).SetAction(ActionAppwidgetUpdate).PutExtra(ExtraAppwidgetIds, new[] { id }));
		}
	}

	public class AppWidgetProvider : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			if (intent.Action == AppWidgetManager.ActionAppwidgetUpdate && intent.Extras?.Value(AppWidgetManager.ExtraAppwidgetIds) is int[] ids && ids.Length > 0)
				OnUpdate(context, AppWidgetManager.GetInstance(context), ids);
		}

		public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds) { }
	}
}

namespace Android.Support.V4.App
{
	public class ActivityCompat : Java.Lang.Object
	{
		public interface IOnRequestPermissionsResultCallback
		{
			void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults);
		}
	}

	public class NotificationCompat : Java.Lang.Object
	{
		public class Builder : Java.Lang.Object
		{
			readonly Notification notification = new Notification();

			public Builder(Context context) { }

			public Builder SetSmallIcon(int icon) => this;
			public Builder SetContentTitle(string title) { notification.Title = title; return this; }
			public Builder SetContentText(string text) { notification.Text = text; return this; }
			public Builder AddAction(int icon, string title, PendingIntent intent) { notification.Actions.Add((title, intent)); return this; }
			public Notification Build() => notification;
		}
	}
}

namespace Android.Support.V4.Content
{
	public static class ContextCompat
	{
		public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) =>
			Device.Granted.Contains(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
	}
}
