/*
 * Adds four bindable appearance settings to a StackLayout (fill color, border color, border width
 * and corner radius) for the platform renderer to draw; the shared code only stores them.
 */
using Xamarin.Forms;

namespace Evlefen
{
    /// <summary>
    /// A stack layout with a rounded border that the platform renderer draws from these properties.
    /// </summary>
    public class CustomRoundedLayout : StackLayout
    {
        /// <summary>
        /// BGColor is a separate property from the inherited BackgroundColor. Setting one does not
        /// change the other.
        /// </summary>
        public static readonly BindableProperty BGColorProperty = BindableProperty.Create(nameof(BGColor), typeof(Color), typeof(CustomRoundedLayout), Color.Default);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomRoundedLayout), Color.Default);
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(int), typeof(CustomRoundedLayout), 0);
        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(nameof(BorderRadius), typeof(int), typeof(CustomRoundedLayout), 0);

        /// <summary>
        /// The wrappers go through GetValue/SetValue so bindings and styles work. Each cast matches
        /// the type registered for that property above, and the width and radius default to 0.
        /// </summary>
        public Color BGColor { get => (Color)GetValue(BGColorProperty); set => SetValue(BGColorProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public int BorderWidth { get => (int)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public int BorderRadius { get => (int)GetValue(BorderRadiusProperty); set => SetValue(BorderRadiusProperty, value); }
    }
}
