// Stand-in for Lottie.Forms: the animation view with the properties the app's XAML sets; it plays nothing.
using Xamarin.Forms;

namespace Lottie.Forms
{
    public enum AnimationSource { AssetOrBundle, Url, Json, Stream, EmbeddedResource }
    public enum RepeatMode { Restart, Reverse }

    public class AnimationView : View
    {
        public bool EnableMergePathsForKitKatAndAbove { get; set; }
        public object Animation { get; set; }
        public AnimationSource AnimationSource { get; set; }
        public RepeatMode RepeatMode { get; set; }
    }
}
