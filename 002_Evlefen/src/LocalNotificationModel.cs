/*
 * A daily reminder scheduled for one pack (AM, Noon, PM or bedtime) and the time it was set for.
 */
namespace Evlefen
{
    public class LocalNotificationModel
    {
        public string Pack { get; set; }

        public string Time { get; set; }
    }
}
