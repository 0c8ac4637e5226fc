/*
 * Async notification registration: register with zero or more tags, refresh the registration, or
 * deregister the device.
 */
using System.Threading.Tasks;

namespace Evlefen.PushNotificationServices
{
    public interface INotificationRegistrationService
    {
        Task DeregisterDeviceAsync();
        Task RegisterDeviceAsync(params string[] tags);
        Task RefreshRegistrationAsync();
    }
}
