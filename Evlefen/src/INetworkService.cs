/*
 * Contract for a synchronous check of whether an internet connection is available.
 */
namespace Evlefen
{
    public interface INetworkService
    {
        bool CheckInternetConnection();
    }
}
