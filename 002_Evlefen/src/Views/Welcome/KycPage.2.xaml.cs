using Evlefen.ViewModels;
using Evlefen.ViewModels.Assessment;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.Welcome
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KycPage : BaseContentPage
    {
    }
}
