using System;

using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Evlefen.ORM;

namespace Evlefen
{
	[BroadcastReceiver(Label = "Evlefen Todo")]
	[IntentFilter(new string[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
	[MetaData("android.appwidget.provider", Resource = "@xml/appwidgetprovider")]
	class TodoWidget : AppWidgetProvider
	{
		// Action name used only between GetPendingSelfIntent and OnReceive, to recognise a tap on
		// the task text.
		private static string AnnouncementClick = "AnnouncementClickTag";

		public override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
		{
			ComponentName thisWidget = new ComponentName(context, Class.FromType(typeof(TodoWidget)).Name);
			// Updates by component rather than by the given ids, so every placed instance of this
			// widget gets the same views.
			appWidgetManager.UpdateAppWidget(thisWidget, BuildRemoteViews(context, appWidgetIds));
		}

		private RemoteViews BuildRemoteViews(Context context, int[] appWidgetIds)
		{
			// Retrieve the widget layout. This is an instance of RemoteViews,
			var widgetView = new RemoteViews(context.PackageName, Resource.Layout.TodoWidget);
			SetTextViewText(widgetView);
			RegisterClicks(context, appWidgetIds, widgetView);
			return widgetView;
		}

		/// Fills the widget's TextView with the list of tasks
		private void SetTextViewText(RemoteViews widgetView)
		{
			widgetView.SetTextViewText(Resource.Id.widgetSmall, new TodoDBR().GetAllRecordsForWidget());
		}

		/// Attaches a listener to the widget background and another to the task text
		private void RegisterClicks(Context context, int[] appWidgetIds, RemoteViews widgetView)
		{
			Intent updateIntent = new Intent(context, typeof(TodoWidget));
			updateIntent.SetAction(AppWidgetManager.ActionAppwidgetUpdate);
			updateIntent.PutExtra(AppWidgetManager.ExtraAppwidgetIds, appWidgetIds);
			// UpdateCurrent replaces the extras of a matching existing PendingIntent, so the id
			// list it carries stays current.
			PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, 0, updateIntent, PendingIntentFlags.UpdateCurrent);
			widgetView.SetOnClickPendingIntent(Resource.Id.widgetBackground, pendingIntent);
			widgetView.SetOnClickPendingIntent(Resource.Id.widgetSmall, GetPendingSelfIntent(context, AnnouncementClick));
		}

		/// Builds the broadcast sent to this widget with the given action
		private PendingIntent GetPendingSelfIntent(Context context, string action)
		{
			Intent intent = new Intent(context, typeof(TodoWidget));
			intent.SetAction(action);
			return PendingIntent.GetBroadcast(context, 0, intent, 0);
		}

		public override void OnReceive(Context context, Intent intent)
		{
			// The base call routes update broadcasts to OnUpdate, so the check below only adds the
			// text-tap case.
			base.OnReceive(context, intent);
			if (AnnouncementClick.Equals(intent.Action))
			{

				PackageManager packageManager = context.PackageManager;
				{
					try
					{
						System.String packageName = "garvirio.Evlefen";


						Intent launchIntent = packageManager.GetLaunchIntentForPackage(packageName);
						launchIntent.PutExtra("ActionCall", "Todo");

						// Any failure in the lookup or the launch, such as a null launch intent,
						// is swallowed so that it does not leave the receiver.
						context.StartActivity(launchIntent);
					}
					catch
					{ }
				}
			}
		}

	}
}
