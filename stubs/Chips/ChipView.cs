// Stand-in for Xamarin.Forms.Chips: a chip showing a text, with the properties the app's XAML sets.
namespace Xamarin.Forms.Chips
{
    public class ChipView : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ChipView));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public double FontSize { get; set; }
        public bool HidesCloseButton { get; set; }
    }
}
