/*
 * Wraps one lazily created HttpClient behind the IHttpHandler verbs. The client comes from the
 * platform's INativeHttpClientService on the first read of HttpClient and is then reused by
 * GetAsync, PostAsync, PutAsync and DeleteAsync, which await it and return the raw response.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Evlefen.DependencyServices;
using Evlefen.Utility.Interfaces;
using Xamarin.Forms;

namespace Evlefen.Utility
{
    public class HttpClientHandler : IHttpHandler
    {
        private HttpClient _client;
        private const int CLIENT_API_TIMEOUT = 300;

        public HttpClient HttpClient
        {
            get
            {
                // Timeout and Accept header are applied only here, so a client assigned through
                // the setter keeps its own settings, and assigning null makes the next read build
                // and configure a fresh one.
                if (_client == null)
                {
                    _client = DependencyService.Get<INativeHttpClientService>().GetHttpClient();

                    _client.Timeout = TimeSpan.FromSeconds(CLIENT_API_TIMEOUT);
                    _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                }

                return _client;
            }
            set
            {
                _client = value;
            }
        }

        public async Task<HttpResponseMessage> GetAsync(string url)
        {
            return(await HttpClient.GetAsync(url));
        }

        public async Task<HttpResponseMessage> PostAsync(string url, HttpContent content)
        {
            return (await HttpClient.PostAsync(url,content));
        }

        public async Task<HttpResponseMessage> PutAsync(string url, HttpContent content)
        {
            return (await HttpClient.PutAsync(url,content));
        }

        public async Task<HttpResponseMessage> DeleteAsync(string url)
        {
            return (await HttpClient.DeleteAsync(url));
        }
    }
}
