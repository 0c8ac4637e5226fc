/*
 * Exposes a settable Token, a flag for whether notifications are supported, and a device id, and
 * builds a DeviceInstallation from zero or more tags.
 */
using Evlefen.BusinessObjects.Model.PushNotifications;

namespace Evlefen.PushNotificationServices
{
    public interface IDeviceInstallationService
    {
        string Token { get; set; }
        bool NotificationsSupported { get; }
        string GetDeviceId();
        DeviceInstallation GetDeviceInstallation(params string[] tags);
    }
}
