using Xamarin.Forms;

namespace Evlefen.CustomRenderers
{
    /// <summary>
    /// The tabbed home; the platform renderer draws its tab bar.
    /// </summary>
    public class CustomTabbedPage : TabbedPage
    {
    }
}
