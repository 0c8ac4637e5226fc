// Stand-in for Android (Manifest), Android.OS (Bundle, Build, SystemClock, Environment) and the namespaces the
// app only imports (Android.Provider, Android.Util, Android.Net). External storage is a folder of the host's.
using System.Collections.Generic;

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
		}
	}
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		internal void Put(string key, object value) => values[key] = value;
		internal object Value(string key) => values.TryGetValue(key, out var value) ? value : null;

		public Java.Lang.Object Get(string key) => values.TryGetValue(key, out var value) ? new Java.Lang.Object(value) : null;
	}

	public enum BuildVersionCodes { O = 26 }

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// This always reports API level 26 (O), whereas Android reports the running device's
			/// own level.
			/// </summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.O;
		}
	}

	public static class SystemClock
	{
		public static long ElapsedRealtime() => System.Environment.TickCount64;
	}

	public static class Environment
	{
		public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Device.ExternalStorage);
	}
}

namespace Android.Provider { static class Namespace { } }
namespace Android.Util { static class Namespace { } }
namespace Android.Net { static class Namespace { } }
