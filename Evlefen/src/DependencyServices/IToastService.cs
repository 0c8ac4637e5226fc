/*
 * Platform hook that shows a toast message passed in as text.
 */
namespace Evlefen.DependencyServices
{
    public interface IToastService
    {
        void ShowToast(string message);
    }
}
