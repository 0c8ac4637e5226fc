/*
 * A daily reminder scheduled for one pack (AM, Noon, PM or bedtime) at a time of day.
 */
using System;

namespace Evlefen
{
    public class LocalNotificationModel
    {
        public string Pack { get; set; }
        public TimeSpan Time { get; set; }
    }
}
