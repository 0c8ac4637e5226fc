/*
 * Sends the app's analytics (screens, button events, goals, purchases) to App Center as named
 * events with their details as properties.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;

namespace Evlefen.AnalyticsService
{
    public class AnalyticsService : IAnalytics
    {
        public void TrackScreen(string Screen) =>
            Analytics.TrackEvent("Screen", new Dictionary<string, string> { ["screen"] = Screen });

        /// <summary>
        /// The action itself becomes the event name, with the category and type sent as properties.
        /// </summary>
        public void LogEvent(string EventCategory, string EventAction, string TypeOfEvent) =>
            Analytics.TrackEvent(EventAction, new Dictionary<string, string> { ["category"] = EventCategory, ["type"] = TypeOfEvent });

        public void LogUserId(string userId) =>
            Analytics.TrackEvent("User", new Dictionary<string, string> { ["user_id"] = userId });

        /// <summary>
        /// The goal is the event name, with its location as the only property.
        /// </summary>
        public void TrackGoal(string goal, string goalLocation) =>
            Analytics.TrackEvent(goal, new Dictionary<string, string> { ["location"] = goalLocation });

        public void LogPurchase(List<Tuple<string, string>> purchaseMetrics)
        {
            var properties = new Dictionary<string, string>();
            foreach (var metric in purchaseMetrics)
            {
                // Uses indexer assignment, so a repeated metric name keeps its last value instead
                // of throwing as Add would.
                properties[metric.Item1] = metric.Item2;
            }
            Analytics.TrackEvent("Purchase", properties);
        }

        /// <summary>
        /// Sent with no properties.
        /// </summary>
        public void LogAddToCart() => Analytics.TrackEvent("Add To Cart");
    }
}
