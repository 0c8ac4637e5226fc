/*
 * Adds four bindable border settings to an Entry (hide flag, color, width and corner radius) for
 * the platform renderer to read; the shared code here only stores them.
 */
using Xamarin.Forms;

namespace Evlefen
{
    /// <summary>
    /// An entry whose border the platform renderer draws from these properties.
    /// </summary>
    public class CustomEntry : Entry
    {
        /// <summary>
        /// Defaults are a shown border, the platform default color, and zero width and radius; each
        /// property is registered under its CLR property's name.
        /// </summary>
        public static readonly BindableProperty HideBorderProperty = BindableProperty.Create(nameof(HideBorder), typeof(bool), typeof(CustomEntry), false);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomEntry), Color.Default);
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(int), typeof(CustomEntry), 0);
        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(nameof(BorderRadius), typeof(int), typeof(CustomEntry), 0);

        /// <summary>
        /// Each wrapper reads and writes through GetValue/SetValue, so values set in XAML, by a
        /// binding or by a style all reach the same store. The casts must match the types
        /// registered above.
        /// </summary>
        public bool HideBorder { get => (bool)GetValue(HideBorderProperty); set => SetValue(HideBorderProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public int BorderWidth { get => (int)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public int BorderRadius { get => (int)GetValue(BorderRadiusProperty); set => SetValue(BorderRadiusProperty, value); }
    }
}
