/*
 * A daily reminder scheduled for one pack (AM, Noon, PM or bedtime).
 */
namespace Evlefen
{
    public class LocalNotificationModel
    {
    }
}
