using System;
using Microsoft.Extensions.DependencyInjection;

namespace Evlefen.DependencyInjection
{
    /// <summary>
    /// Service locator for the API facade and analytics; App registers the services at start.
    /// </summary>
    public static class IocHelper
    {
        static IServiceProvider provider;

        public static void Register(Action<IServiceCollection> registrations)
        {
            var services = new ServiceCollection();
            registrations(services);
            provider = services.BuildServiceProvider();
        }

        public static T Resolve<T>() => provider.GetRequiredService<T>();
    }
}
