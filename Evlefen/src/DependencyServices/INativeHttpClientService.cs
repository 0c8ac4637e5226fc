using System.Net.Http;

namespace Evlefen.DependencyServices
{
    /// <summary>
    /// Defines methods for cross platform inter-operatibility of HttpClient
    /// </summary>
    public interface INativeHttpClientService
    {
        /// <summary>
        /// Gets platform specific HttpClient by calling a method that has access to AndroidClientHandler class for android project 
        /// and NSUrlSessionHandler class for ios project
        /// </summary>
        /// <returns>HttpClient</returns>
        HttpClient GetHttpClient();
    }
}
