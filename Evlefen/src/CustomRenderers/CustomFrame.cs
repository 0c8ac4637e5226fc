using Xamarin.Forms;

namespace Evlefen.CustomRenderers
{
    /// <summary>
    /// A frame whose corners can each have their own radius.
    /// </summary>
    public class CustomFrame : Frame
    {
        public static new readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(CustomFrame), new CornerRadius(0));

        public new CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }
}
