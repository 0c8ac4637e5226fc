/*
 * Platform hook that sets the status bar's color and style from strings.
 */
namespace Evlefen.DependencyServices
{
    public interface IStatusBarColor
    {
        void ChangeColor(string colorCode);
        void SetStyle(string style);
    }
}
