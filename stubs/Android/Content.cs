// Stand-in for Android.Content and Android.Content.PM: Context, Intent, ComponentName, BroadcastReceiver,
// PackageManager and the permission results. Starting an activity or a broadcast goes to Device.
using System;
using Android.OS;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string NotificationService = "notification";

		public Context ApplicationContext => Device.AppContext;
		public string PackageName => Device.Package;
		public PM.PackageManager PackageManager => Device.PackageManager;

		/// <summary>
		/// Only "alarm" and the notification service resolve in this stub, and any other name gives
		/// null, whereas Android returns the matching system service.
		/// </summary>
		public Java.Lang.Object GetSystemService(string name) =>
			name == "alarm" ? Device.Alarms : name == NotificationService ? Device.Notifications : (Java.Lang.Object)null;

		public void StartActivity(Intent intent) => Device.Launch(intent);
	}

	public class Intent : Java.Lang.Object
	{
		internal readonly Type Component;

		/// <summary>
		/// This stub ignores the context and keeps only the type, while Android takes the
		/// component's package from the context.
		/// </summary>
		public Intent(Context packageContext, Type type) { Component = type; }

		public string Action { get; set; }
		public Bundle Extras { get; private set; }

		public Intent SetAction(string action) { Action = action; return this; }
		public Intent PutExtra(string name, string value) => Put(name, value);
		public Intent PutExtra(string name, int value) => Put(name, value);
		public Intent PutExtra(string name, int[] value) => Put(name, value);
		public string GetStringExtra(string name) => Extras?.Value(name) as string;
		public int GetIntExtra(string name, int defaultValue) => Extras?.Value(name) is int value ? value : defaultValue;

		Intent Put(string name, object value)
		{
			(Extras ??= new Bundle()).Put(name, value);
			return this;
		}
	}

	public class ComponentName : Java.Lang.Object
	{
		public string ClassName { get; }
		public ComponentName(string pkg, string cls) { ClassName = cls; }
		public ComponentName(Context pkg, string cls) { ClassName = cls; }
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	public class DialogClickEventArgs : EventArgs { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public string Label { get; set; }
	}
}

namespace Android.Content.PM
{
	public enum Permission { Denied = -1, Granted = 0 }

	public class PackageManager : Java.Lang.Object
	{
		// The launcher activity's intent for an installed package; null for any other package.
		public Intent GetLaunchIntentForPackage(string packageName) =>
			packageName == Device.Package ? new Intent(Device.AppContext, Device.Launcher) : null;
	}
}
