// Stand-in for FFImageLoading.Forms / FFImageLoading.Svg.Forms, which no registry here serves.
// An image view with the members the app sets; nothing renders it headless.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public enum CacheType { None, Memory, Disk, All }

    // Aspect values are those of Xamarin.Forms, so both spellings of an assignment compile.
    public static class Aspect
    {
        public const Xamarin.Forms.Aspect AspectFill = Xamarin.Forms.Aspect.AspectFill;
    }

    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));
        public static readonly BindableProperty AspectProperty =
            BindableProperty.Create(nameof(Aspect), typeof(Xamarin.Forms.Aspect), typeof(CachedImage), Xamarin.Forms.Aspect.AspectFit);
        public static readonly BindableProperty CacheTypeProperty =
            BindableProperty.Create(nameof(CacheType), typeof(CacheType?), typeof(CachedImage));

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Xamarin.Forms.Aspect Aspect { get => (Xamarin.Forms.Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
        public CacheType? CacheType { get => (CacheType?)GetValue(CacheTypeProperty); set => SetValue(CacheTypeProperty, value); }
    }
}

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : FFImageLoading.Forms.CachedImage
    {
    }
}
