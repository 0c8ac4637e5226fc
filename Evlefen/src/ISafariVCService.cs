/*
 * Contract for opening a web page from a URL string.
 */
namespace Evlefen
{
    public interface ISafariVCService
    {
        void ShowSafariPage(string url);
    }
}
