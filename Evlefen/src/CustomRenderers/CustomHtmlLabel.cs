using Xamarin.Forms;

namespace Evlefen.CustomRenderers
{
    /// <summary>
    /// A label showing HTML text; the platform renderer styles it.
    /// </summary>
    public class CustomHtmlLabel : Label
    {
    }
}
