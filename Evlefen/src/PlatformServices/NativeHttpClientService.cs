/*
 * Gives the HttpClient the app's web service calls go through.
 */
using System.Net.Http;
using Evlefen.DependencyServices;
using Xamarin.Forms;

[assembly: Dependency(typeof(Evlefen.NativeHttpClientService))]
namespace Evlefen
{
    public class NativeHttpClientService : INativeHttpClientService
    {
        public HttpClient GetHttpClient() => new HttpClient();
    }
}
