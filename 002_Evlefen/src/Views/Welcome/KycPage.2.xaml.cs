using Evlefen.ViewModels;
using Evlefen.Services.Implementations;
using Evlefen.Controls;
using Evlefen.ViewModels.Assessment;
using Evlefen.Views.Today;
using Evlefen.Services.Implementations.Events;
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
