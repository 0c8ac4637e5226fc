using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Evlefen.Tests
{
    /// <summary>
    /// Starts the stand-in backend (stubs/Backend, fresh state from its seed) on a free loopback port
    /// and points the app's "ApiBaseUrl" setting at it; the settings file is a temporary one.
    /// </summary>
    public sealed class BackendFixture : IDisposable
    {
        public WebApplication Server { get; }

        public string Url { get; }

        public BackendFixture()
        {
            try
            {
                _ = Device.PlatformServices;
            }
            catch (InvalidOperationException)
            {
                // DependencyService.Get finds the [assembly: Dependency] services through the platform.
                Device.PlatformServices = DispatchProxy.Create<IPlatformServices, AssembliesOnlyPlatform>();
            }
            SettingsService.FilePath = Path.Combine(Path.GetTempPath(), "evlefen-tests-" + Guid.NewGuid().ToString("N"), "settings.json");
            Server = BackendServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
            Server.StartAsync().GetAwaiter().GetResult();
            Url = Server.Urls.First();
            DependencyService.Get<ISettingsService>().AddOrUpdateValue("ApiBaseUrl", Url);
        }

        public void Dispose() => Server.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }

    /// <summary>
    /// A platform that only lists the loaded assemblies, for tests that use DependencyService without a host.
    /// </summary>
    public class AssembliesOnlyPlatform : DispatchProxy
    {
        protected override object Invoke(MethodInfo targetMethod, object[] args) =>
            targetMethod.Name == nameof(IPlatformServices.GetAssemblies)
                ? AppDomain.CurrentDomain.GetAssemblies()
                : throw new NotSupportedException(targetMethod.Name);
    }
}
