// Stand-in for Microsoft.AppCenter (Crashes and Analytics), which no registry here serves.
// It passes what the app reports to AppCenterLog.Written, so the host can print it.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenterLog
    {
        public static event Action<string> Written;

        internal static void Write(string line)
        {
            Written?.Invoke(line);
        }

        internal static string Format(IDictionary<string, string> properties) =>
            properties == null ? "" : " " + string.Join(", ", properties);
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) =>
            AppCenterLog.Write("error: " + exception?.Message + AppCenterLog.Format(properties));
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null) =>
            AppCenterLog.Write("event: " + name + AppCenterLog.Format(properties));
    }
}
