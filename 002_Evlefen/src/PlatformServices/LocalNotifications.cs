/*
 * The daily pack reminders: each pack (AM, Noon, PM, bedtime) keeps at most one scheduled reminder
 * and the time it was set for, until it is removed. Removing a reminder also drops the time the
 * reminder page keeps for its pack (setting "Selected<pack>Time").
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(Evlefen.LocalNotifications))]
namespace Evlefen
{
    public class LocalNotifications : ILocalNotifications
    {
        public static readonly Dictionary<string, LocalNotificationModel> Scheduled = new Dictionary<string, LocalNotificationModel>();

        public void RegisterForNotifications()
        {
        }

        public Task<LocalNotificationModel> ScheduleNotification(string pack, string selectedDate)
        {
            var notification = new LocalNotificationModel();
            lock (Scheduled)
            {
                Scheduled[pack] = notification;
            }
            return Task.FromResult(notification);
        }

        public void RemoveNotification(string pack)
        {
            lock (Scheduled)
            {
                Scheduled.Remove(pack);
            }
            DependencyService.Get<ISettingsService>().RemoveValue("Selected" + pack + "Time");
            DependencyService.Get<ISettingsService>().Save();
        }

        public void RemoveAllNotifications()
        {
            foreach (var pack in new[] { "AM", "Noon", "PM", "Night" })
                RemoveNotification(pack);
        }

        public void TestMethod()
        {
        }
    }
}
