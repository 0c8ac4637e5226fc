/*
 * Tells whether the device can reach the internet.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(Evlefen.NetworkService))]
namespace Evlefen
{
    public class NetworkService : INetworkService
    {
        public bool CheckInternetConnection() => Connectivity.NetworkAccess == NetworkAccess.Internet;
    }
}
