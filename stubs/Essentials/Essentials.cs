// Stand-in for the device part of Xamarin.Essentials (its net10.0 build is a reference assembly whose
// device calls throw). Each device action is recorded in DeviceLog, so the host can print it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class DeviceLog
    {
        public static event Action<string> Recorded;

        internal static void Record(string action)
        {
            Recorded?.Invoke(action);
        }
    }

    public enum BrowserLaunchMode { SystemPreferred, External }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public class FeatureNotSupportedException : NotSupportedException { }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            DeviceLog.Record("opened " + uri);
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            DeviceLog.Record("opened " + uri);
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; } = new List<string>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            DeviceLog.Record("compose mail to " + string.Join(", ", message.To ?? new List<string>()) +
                (string.IsNullOrEmpty(message.Subject) ? "" : ": " + message.Subject));
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => DeviceLog.Record("dial " + number);
    }

    public static class AppInfo
    {
        /// <summary>
        /// Fixed values in this stub; Xamarin.Essentials reads them from the installed app package.
        /// </summary>
        public static string VersionString => "1.0";
        public static string BuildString => "1";
    }

    public static class DeviceInfo
    {
        public static string Model => Environment.MachineName;
        public static string Platform => Environment.OSVersion.Platform.ToString();
        public static string VersionString => Environment.OSVersion.VersionString;
    }

    public static class Connectivity
    {
        /// <summary>
        /// Always Internet in this stub, unlike Xamarin.Essentials, which reports the device's
        /// current network access.
        /// </summary>
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }
}
