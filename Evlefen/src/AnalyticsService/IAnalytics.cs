/*
 * Declares the analytics contract: screen tracking, categorized events, a user id, goals with
 * their location, purchases and add-to-cart actions.
 */
using System;
using System.Collections.Generic;

namespace Evlefen.AnalyticsService
{
    public interface IAnalytics
    {
        void TrackScreen(string Screen);

        void LogEvent(string EventCategory, string EventAction, string TypeOfEvent);

        void LogUserId(string userId);

        void TrackGoal(string goal, string goalLocation);

        /// <summary>
        /// Purchase metrics are passed as an ordered list of string pairs.
        /// </summary>
        void LogPurchase(List<Tuple<string, string>> purchaseMetrics);

        void LogAddToCart();
    }
}
