// Stand-in for Plugin.StoreReview, an app-store service: it records each review request and reviews nothing.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.StoreReview.Abstractions;

namespace Plugin.StoreReview.Abstractions
{
    public interface IStoreReview
    {
        Task<bool> RequestReview(bool testMode);
    }
}

namespace Plugin.StoreReview
{
    public static class CrossStoreReview
    {
        public static IStoreReview Current { get; } = new RecordingStoreReview();
    }

    public class RecordingStoreReview : IStoreReview
    {
        public static readonly List<bool> Requests = new List<bool>();

        /// <summary>
        /// Unlike the plugin, which asks the platform to show its review prompt, this stub shows
        /// nothing: it only appends testMode to the static Requests list and always returns false.
        /// </summary>
        public Task<bool> RequestReview(bool testMode)
        {
            Requests.Add(testMode);
            return Task.FromResult(false);
        }
    }
}
