/*
 * Platform hook that returns the device's locale as a string.
 */
namespace Evlefen.DependencyServices
{
    public interface IDeviceLocale
    {
        string GetDeviceLocale();
    }
}
