/*
 * Opens a web page in the in-app browser.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(Evlefen.SafariVCService))]
namespace Evlefen
{
    public class SafariVCService : ISafariVCService
    {
        public void ShowSafariPage(string url) => Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
    }
}
