/*
 * Contract for registering for, scheduling and removing local notifications keyed by a pack
 * string; scheduling is asynchronous and yields a LocalNotificationModel.
 */
using System.Threading.Tasks;

namespace Evlefen
{
    public interface ILocalNotifications
    {
        void RegisterForNotifications();

        Task<LocalNotificationModel> ScheduleNotification(string pack, string selectedDate);

        void RemoveNotification(string pack);

        void RemoveAllNotifications();

        void TestMethod();
    }
}
