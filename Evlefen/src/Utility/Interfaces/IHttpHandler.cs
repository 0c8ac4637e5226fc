/*
 * Wraps a settable HttpClient behind GET, POST, PUT and DELETE methods that take URL strings and
 * return raw response messages.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Evlefen.Utility.Interfaces
{
    public interface IHttpHandler
    {
        #region Properties
        /// <summary>
        /// Settable, so the client can be replaced after the handler is created.
        /// </summary>
        HttpClient HttpClient { get; set; }
        #endregion

        #region Methods
        Task<HttpResponseMessage> GetAsync(string url);
        Task<HttpResponseMessage> PostAsync(string url, HttpContent content);
        Task<HttpResponseMessage> PutAsync(string url, HttpContent content);
        Task<HttpResponseMessage> DeleteAsync(string url); 
        #endregion
    }
}
