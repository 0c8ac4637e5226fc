/*
 * Contract for showing a progress indicator with a message and hiding it again.
 */
namespace Evlefen
{
    public interface IProgressService
    {
        void ShowProgress(string message);
        void HideProgress();
    }
}
