// Stand-in for the phone and its OS (no Android runtime exists here). It installs the app from its
// Properties/AndroidManifest.xml and Resources/ (copied beside the app's assembly), places its home-screen
// widgets, starts activities, delivers broadcasts, answers permission requests as the user chose, and keeps
// what the screen shows (toasts, dialogs) for DroidHost. Internal: the app itself never calls it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Content.PM;

namespace Android
{
	static class Device
	{
		internal static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
		internal static string Dir, Package, ExternalStorage;
		internal static bool AllowPermissions = true;     // the user's answer to a permission request
		internal static readonly HashSet<string> Granted = new HashSet<string>();
		internal static readonly List<string> Toasts = new List<string>();
		internal static readonly List<object> Dialogs = new List<object>();   // AlertDialogs and DialogFragments, top last
		internal static Activity Activity;                 // the activity in the foreground
		internal static Context AppContext;
		internal static AlarmManager Alarms;
		internal static NotificationManager Notifications;
		internal static AppWidgetManager Widgets;
		internal static PackageManager PackageManager;
		internal static Type Launcher;
		static Assembly app;
		static Type resources;

		internal static void Install(Assembly assembly, string externalStorage)
		{
			app = assembly;
			Dir = Path.GetDirectoryName(assembly.Location);
			ExternalStorage = externalStorage;
			resources = assembly.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
			Granted.Clear(); Toasts.Clear(); Dialogs.Clear(); Activity = null;
			AppContext = new Application();
			Alarms = new AlarmManager(); Notifications = new NotificationManager();
			Widgets = new AppWidgetManager(); PackageManager = new PackageManager();

			var manifest = XElement.Load(Path.Combine(Dir, "Properties", "AndroidManifest.xml"));
			Package = (string)manifest.Attribute("package");
			var application = manifest.Element("application");
			Launcher = application.Elements("activity")
				.Where(a => a.Descendants("category").Any(c => (string)c.Attribute(A + "name") == "android.intent.category.LAUNCHER"))
				.Select(JavaType).First();
			foreach (var receiver in application.Elements("receiver")
				.Where(r => r.Elements("meta-data").Any(m => (string)m.Attribute(A + "name") == "android.appwidget.provider")))
				Widgets.Place(JavaType(receiver));
		}

		static Type JavaType(XElement component) =>
			app.GetTypes().First(t => Java.Lang.Class.JavaName(t) == (string)component.Attribute(A + "name"));

		internal static void Launch(Intent intent)
		{
			var activity = (Activity)Activator.CreateInstance(intent.Component, true);
			activity.Intent = intent;
			Activity = activity;
			Dialogs.Clear();
			activity.OnCreate(null);
		}

		internal static void Broadcast(Intent intent) =>
			((BroadcastReceiver)Activator.CreateInstance(intent.Component, true)).OnReceive(AppContext, intent);

		internal static int ResourceId(string kind, string name) =>
			(int)(resources.GetNestedType(kind).GetField(name) ?? throw new ArgumentException("no " + kind + " named " + name)).GetRawConstantValue();

		internal static string ResourceName(string kind, int value) =>
			resources.GetNestedType(kind).GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == value)?.Name;
	}
}
