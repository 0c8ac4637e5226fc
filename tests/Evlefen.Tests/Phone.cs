using System;
using System.IO;
using Evlefen;
using FormsHost;
using Xamarin.Forms;

namespace Evlefen.Tests
{
    /// <summary>
    /// A fresh phone: new settings, the app started on the stand-in host against the test backend.
    /// Do runs one user command and returns what the host printed.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        public Host Host { get; }
        public ISettingsService Settings { get; }

        public Phone(BackendFixture backend, Action<ISettingsService> before = null)
        {
            SettingsService.FilePath = Path.Combine(Path.GetTempPath(), "evlefen-phone-" + Guid.NewGuid().ToString("N"), "settings.json");
            Settings = new SettingsService();
            DependencyService.RegisterSingleton<ISettingsService>(Settings);
            Settings.AddOrUpdateValue("ApiBaseUrl", backend.Url);
            before?.Invoke(Settings);
            Host = new Host(TextWriter.Null);
            Host.Start(() => new App());
        }

        /// <summary>
        /// A fresh phone that has signed in on the login page and accepted the terms: the tabbed home shows.
        /// </summary>
        public static Phone SignedIn(BackendFixture backend, string email, string password)
        {
            var phone = new Phone(backend);
            phone.Do("tap SIGN IN");
            phone.Do("type Enter your email address " + email);
            phone.Do("type PassEntry " + password);
            phone.Do("tap SIGN IN");
            phone.Do("tap AgreeCheckbox");
            phone.Do("tap " + strings.strAcceptContinue);
            return phone;
        }

        public string Do(string command) => Host.Do(command);

        public string Show() => Host.Do("show");

        public Page Screen => Host.Screen();

        public void Dispose() => Host.Stop();
    }
}
