using System;
using System.IO;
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

        /// <summary>
        /// A fresh phone of a customer who signed in before and accepted the terms: the app starts on the home page.
        /// </summary>
        public static Phone Returning(BackendFixture backend, string customerId) => new Phone(backend, settings =>
        {
            settings.AddOrUpdateValue("CustomerID", customerId);
            settings.AddOrUpdateValue("IsTermsAndConditionAccepted", true);
        });

        /// <summary>
        /// Signs in on the login page; accepting the terms leads to the tabbed home, whose Account tab is shown
        /// (the alerts other pages raised while loading answered).
        /// </summary>
        public static Phone OnAccountTab(BackendFixture backend, string email, string password)
        {
            var phone = SignedIn(backend, email, password);
            phone.Dismiss();
            phone.Do("tab Account");
            phone.Dismiss();
            return phone;
        }

        /// <summary>Closes the alerts other pages raised while loading.</summary>
        public void Dismiss()
        {
            for (int i = 0; i < 5 && Show().Contains("(waiting for an answer to the alert)"); i++)
                Do("answer OK");
        }

        public string Do(string command) => Host.Do(command);

        public string Show() => Host.Do("show");

        public Page Screen => Host.Screen();

        public void Dispose() => Host.Stop();
    }
}
