/*
 * The daily pack reminders: each pack (AM, Noon, PM, bedtime) keeps at most one reminder, scheduled every
 * day at the time of day it was set for, until it is removed. The phone posts them: the app hands each
 * reminder scheduled or cancelled to the platform by a message, as Xamarin.Forms hands it alerts. Removing a
 * reminder also drops the time the reminder page keeps for its pack (setting "Selected<pack>Time").
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(Evlefen.LocalNotifications))]
namespace Evlefen
{
    public class LocalNotifications : ILocalNotifications
    {
        public const string ScheduledSignalName = "Evlefen.ReminderScheduled";
        public const string CancelledSignalName = "Evlefen.ReminderCancelled";

        public void RegisterForNotifications()
        {
        }

        public Task<LocalNotificationModel> ScheduleNotification(string pack, string selectedDate)
        {
            var notification = new LocalNotificationModel { Pack = pack, Time = DateTime.Parse(selectedDate).TimeOfDay };
            MessagingCenter.Send<ILocalNotifications, LocalNotificationModel>(this, ScheduledSignalName, notification);
            return Task.FromResult(notification);
        }

        public void RemoveNotification(string pack)
        {
            MessagingCenter.Send<ILocalNotifications, string>(this, CancelledSignalName, pack);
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
